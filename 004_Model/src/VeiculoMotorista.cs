/*
 * Links a driver to a vehicle within grupo and empresa. The key is grupo, empresa, the string
 * veiculo_id and cnpjCpfCodigo, so padrao is plain data and one veiculo_id can appear with several
 * drivers.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Driver of a vehicle; padrao 1 marks the default driver.
    /// </summary>
    public class VeiculoMotorista : Model.Base.IModel
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public string veiculo_id { get; set; }
        public string cnpjCpfCodigo { get; set; }
        /// <summary>
        /// padrao is not in the key, so marking a different default driver does not change any
        /// row's identity.
        /// </summary>
        public int padrao { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", grupo);
            s.AppendFormat("Empresa {0}, ", empresa);
            s.AppendFormat("Veiculo_id {0}, ", veiculo_id);
            s.AppendFormat("CnpjCpfCodigo {0}, ", cnpjCpfCodigo);
            return s.ToString();
        }

        /// <summary>
        /// Key order: grupo, empresa, veiculo_id, cnpjCpfCodigo.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[4];
            key.SetValue(grupo, 0);
            key.SetValue(empresa, 1);
            key.SetValue(veiculo_id, 2);
            key.SetValue(cnpjCpfCodigo, 3);
            return key;
        }
    }
}
