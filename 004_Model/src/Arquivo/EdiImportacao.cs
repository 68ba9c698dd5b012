using System;
using System.Text;

namespace Model.Arquivo
{
    /// <summary>
    /// Scheduled EDI import of a grupo/empresa/filial/unidade for a partner (cnpjCpfCodigo); codigoEdi is
    /// the ImportacaoEdi it runs.
    /// </summary>
    public class EdiImportacao : Model.Base.IModel
    {
        public long id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public string cnpjCpfCodigo { get; set; }
        public long codigoEdi { get; set; }
        public int ativo { get; set; }
        public int usuarioInclusao { get; set; }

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
