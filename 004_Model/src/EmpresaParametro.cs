using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Parameters of a company for one document type: where the driver (buscarMotorista) and the cost
    /// centre of an imported fuel or toll receipt (utilizarCentroCustoEdiCtf) come from.
    /// </summary>
    public class EmpresaParametro : Model.Base.IModel
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int tipoDocumento { get; set; }
        public int buscarMotorista { get; set; }
        public int utilizarCentroCustoEdiCtf { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", grupo);
            s.AppendFormat("Empresa {0}, ", empresa);
            s.AppendFormat("TipoDocumento {0}, ", tipoDocumento);
            return s.ToString();
        }

        /// <summary>
        /// Key order: grupo, empresa, tipoDocumento.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[3];
            key.SetValue(grupo, 0);
            key.SetValue(empresa, 1);
            key.SetValue(tipoDocumento, 2);
            return key;
        }
    }
}
