/*
 * Links one processed EDI file to a document it produced or touched. The document is identified by
 * the same fields as Model.Base.Documento. Only id is used as the key.
 */
using System;
using System.Text;

namespace Model.Arquivo
{
    /// <summary>
    /// Document (by its key) that one processed EDI file produced or touched.
    /// </summary>
    public class EdiImportacaoProcessadoDocumento : Model.Base.IModel
    {
        public long id { get; set; }
        /// <summary>
        /// This refers to EdiImportacaoProcessado.id.
        /// </summary>
        public long idEdiImportacaoProcessado_id { get; set; }
        /// <summary>
        /// These are nullable, like Documento's properties. numero corresponds to
        /// Documento.NumeroSequencia.
        /// </summary>
        public int? tipoDocumento { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int? diferenciadorNumero { get; set; }
        public int? serie { get; set; }
        public int? numero { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Id {0}, ", id);
            return s.ToString();
        }

        /// <summary>
        /// Key order: id.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(id, 0);
            return key;
        }
    }
}
