/*
 * Entity of one tyre position of an integrator vehicle type, tied to it by idintegpneutpveic, with
 * a position number and description; keyed only by id.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Tyre position of an integrator vehicle type (integracaopneu_tipoveiculopneu).
    /// </summary>
    public class IntegracaoPneu_TipoVeiculoPneu : Model.Base.IModel
    {
        public int id { get; set; }
        public int idintegpneutpveic { get; set; }
        /// <summary>
        /// Non-nullable int, so an unset position reads as 0; nothing in this type keeps positions
        /// unique within a vehicle type.
        /// </summary>
        public int posicao { get; set; }
        public string descricao { get; set; }
        public DateTime dtinc { get; set; }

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
