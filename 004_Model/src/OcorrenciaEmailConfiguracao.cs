using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// How the e-mail of an occurrence is built for a group, company and document type: the query
    /// whose first row fills the texts. Inactive (ativoInativo 2) from dtinativo on.
    /// </summary>
    public class OcorrenciaEmailConfiguracao : Model.Base.IModel
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int ocorrencia_id { get; set; }
        public int tipoDocumento { get; set; }
        public String emailQuery { get; set; }
        public int ativoInativo { get; set; }
        public DateTime? dtinativo { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("grupo {0} ", grupo);
            s.AppendFormat("empresa {0} ", empresa);
            s.AppendFormat("ocorrencia {0} ", ocorrencia_id);
            s.AppendFormat("tipoDocumento {0} ", tipoDocumento);
            return s.ToString();
        }

        /// <summary>
        /// Key order: grupo, empresa, ocorrencia, tipoDocumento.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[4];
            key.SetValue(grupo, 0);
            key.SetValue(empresa, 1);
            key.SetValue(ocorrencia_id, 2);
            key.SetValue(tipoDocumento, 3);
            return key;
        }
    }
}
