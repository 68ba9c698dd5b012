using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Cost centre of a vehicle type at the company and branch where the vehicle is placed.
    /// </summary>
    public class TipoVeiculoCentroCusto : Model.Base.IModel
    {
        public int tipoVeiculo_id { get; set; }
        public int empresalocado { get; set; }
        public int filialLocado { get; set; }
        public int? centroCusto_id { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("TipoVeiculo_id {0}, ", tipoVeiculo_id);
            s.AppendFormat("Empresalocado {0}, ", empresalocado);
            s.AppendFormat("FilialLocado {0}, ", filialLocado);
            return s.ToString();
        }

        /// <summary>
        /// Key order: tipoVeiculo_id, empresalocado, filialLocado.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[3];
            key.SetValue(tipoVeiculo_id, 0);
            key.SetValue(empresalocado, 1);
            key.SetValue(filialLocado, 2);
            return key;
        }
    }
}
