/*
 * Entity logging one call to the tyre integrator under one configuration: an operation number, the
 * text sent (enviows), the raw answer (retornows), a detailed message and a complement. Keyed only
 * by id.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Request and answer of one call to the tyre integrator (integracaopneu_retornows).
    /// </summary>
    public class IntegracaoPneu_RetornoWS : Model.Base.IModel
    {
        public int id { get; set; }
        public int idintegpneucfg { get; set; }
        public int operacao { get; set; }
        public string enviows { get; set; }
        public string retornows { get; set; }
        public string mensagemretornodetalhada { get; set; }
        public string complemento { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so it reads as DateTime.MinValue when never set.
        /// </summary>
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
