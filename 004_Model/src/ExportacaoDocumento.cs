/*
 * Definition of a document export for a group, company, branch and unit, keyed only by id.
 * keyToString formats that id, e.g. id 7 gives "Id 7, ", and key() returns it as a one-element
 * array.
 */
using System;
using System.Text;

namespace Model
{
    public class ExportacaoDocumento : Model.Base.IModel
    {
        public long id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public String descricao { get; set; }
        public int tipoExportacao { get; set; }
        /// <summary>
        /// idRelatorio_id is nullable, as are odbcAlternAtivoPorta and usuarioInclusao below, so
        /// null stands for an unset value. The other ints default to 0.
        /// </summary>
        public long? idRelatorio_id { get; set; }
        public String tipoArquivo { get; set; }
        public String nomeArquivo { get; set; }
        /// <summary>
        /// sequenciaArquivo and geraEdi are plain ints. Any range or flag meaning they carry is set
        /// by the code that uses them.
        /// </summary>
        public int sequenciaArquivo { get; set; }
        public int geraEdi { get; set; }
        public String odbcAlternAtivoNome { get; set; }
        public String odbcAlternAtivoNomeDataBase { get; set; }
        public int? odbcAlternAtivoPorta { get; set; }
        public String odbcAlternAtivoUsuario { get; set; }
        public String odbcAlternAtivoSenha { get; set; }
        public int? usuarioInclusao { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Id {0}, ", id);

            return s.ToString();
        }

        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(id, 0);
            return key;
        }
    }
}
