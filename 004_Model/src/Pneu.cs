/*
 * Holds one tyre row: keyToString and key both expose the same three-part identity (grupo, empresa
 * and numerofogo, in that order), while every other property is plain data with no checks.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Tyre identified by its fire number within grupo and empresa (pneu).
    /// </summary>
    public class Pneu : Model.Base.IModel
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public string numerofogo { get; set; }
        public int filial { get; set; }
        public string modelopneu { get; set; }
        public string medidapneu { get; set; }
        public string veiculo { get; set; }
        /// <summary>
        /// Nullable, so a tyre with no axle or position has null here rather than zero.
        /// </summary>
        public int? numeroeixo { get; set; }
        public int? posicao { get; set; }
        public string descricaoposicao { get; set; }
        public string dot { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtalt { get; set; }

        public String keyToString()
        {
            // For grupo 1, empresa 2 and numerofogo "A7" this yields "Grupo 1, Empresa 2,
            // Numerofogo A7, " with the trailing separator included; a null numerofogo prints as
            // empty.
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", grupo);
            s.AppendFormat("Empresa {0}, ", empresa);
            s.AppendFormat("Numerofogo {0}, ", numerofogo);
            return s.ToString();
        }

        /// <summary>
        /// Key order: grupo, empresa, numerofogo.
        /// </summary>
        public object[] key()
        {
            // Boxed values in the same order keyToString prints them, so the example above gives
            // {1, 2, "A7"}.
            Object[] key = new Object[3];
            key.SetValue(grupo, 0);
            key.SetValue(empresa, 1);
            key.SetValue(numerofogo, 2);
            return key;
        }
    }
}
