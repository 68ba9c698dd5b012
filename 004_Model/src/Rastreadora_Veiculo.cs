/*
 * Tracker vehicle row keyed by a long id, tying a numeroantena to a configuration by idrastcfg
 * and, when set, to an account by idrastcta.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Tracker antenna of a vehicle under one tracker configuration and account (rastreadora_veiculo).
    /// </summary>
    public class Rastreadora_Veiculo : Model.Base.IModel
    {
        public long id { get; set; }
        public int idrastcfg { get; set; }
        /// <summary>
        /// Nullable long, the type of Rastreadora_Conta.id, so an antenna row can be stored with no
        /// account.
        /// </summary>
        public long? idrastcta { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int idrastreadora { get; set; }
        /// <summary>
        /// Not in key, so nothing here stops the same antenna from appearing on two rows.
        /// </summary>
        public string numeroantena { get; set; }
        public string descricao { get; set; }
        public string codigointegracao { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtalt { get; set; }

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
