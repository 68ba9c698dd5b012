using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Cargo manifest; the vehicle and trailer plates and the driver are read to find who drove a
    /// plate on a date.
    /// </summary>
    public class Manifesto : Model.Base.IModel
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int numero { get; set; }
        public DateTime dtEmissao { get; set; }
        public DateTime? dtCancelamento { get; set; }
        public string veiculo_id { get; set; }
        public string carreta1_id { get; set; }
        public string carreta2_id { get; set; }
        public string carreta3_id { get; set; }
        public string motorista_id { get; set; }
        public int semaforo { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", grupo);
            s.AppendFormat("Empresa {0}, ", empresa);
            s.AppendFormat("Numero {0}, ", numero);
            return s.ToString();
        }

        /// <summary>
        /// Key order: grupo, empresa, numero.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[3];
            key.SetValue(grupo, 0);
            key.SetValue(empresa, 1);
            key.SetValue(numero, 2);
            return key;
        }
    }
}
