/*
 * Vehicle keyed by its string plate alone; every other field, including the optional company,
 * branch and unit where it is placed, is plain data outside the key.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Vehicle identified by its plate; rebocador is the plate of the vehicle it tows.
    /// </summary>
    public class Veiculo : Model.Base.IModel
    {
        /// <summary>
        /// placa is a reference type, so an unset plate leaves a null in key and formats as an
        /// empty value in keyToString.
        /// </summary>
        public string placa { get; set; }
        public int filial { get; set; }
        public int tipoveiculo { get; set; }
        public int tipofrota { get; set; }
        public int ativoinativo { get; set; }
        public string codigorenavam { get; set; }
        public string numerofrota { get; set; }
        public string proprietario { get; set; }
        public string rebocador { get; set; }
        public int? centrocusto { get; set; }
        public int? empresalocado { get; set; }
        public int? filiallocado { get; set; }
        public int? unidadelocado { get; set; }
        /// <summary>
        /// Nullable decimal, so an absent value is distinct from zero.
        /// </summary>
        public decimal? marcacaorodadasistema { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Placa {0}, ", placa);
            return s.ToString();
        }

        /// <summary>
        /// Key order: placa.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(placa, 0);
            return key;
        }
    }
}
