/*
 * Entity of one tyre measurement read from the integrator, tied to a configuration by
 * idintegpneucfg and keyed only by id. Tyre, vehicle and user are recorded as external codes and
 * names in text, not as internal ids.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Tyre measurement read from the integrator (integracaopneu_afericoes).
    /// </summary>
    public class IntegracaoPneu_Afericoes : Model.Base.IModel
    {
        public int id { get; set; }
        public int idintegpneucfg { get; set; }
        public string identificadorafericao { get; set; }
        /// <summary>
        /// Nullable, like position, pressure, calibration and the sulco readings, so a row can lack
        /// any of them; only id, idintegpneucfg and dtinc are non-nullable value types.
        /// </summary>
        public DateTime? dtafericao { get; set; }
        public string codigoexternopneu { get; set; }
        public string numerofogo { get; set; }
        public int? posicaopneu { get; set; }
        public string descricaoposicao { get; set; }
        public string codigoexternoveiculo { get; set; }
        public string placa { get; set; }
        public string codigoexternousuario { get; set; }
        public string nomeusuario { get; set; }
        public decimal? pressaopneu { get; set; }
        public decimal? calibragem { get; set; }
        /// <summary>
        /// sulco01 to sulco04 are four separate nullable decimals, and each can be null on its own.
        /// </summary>
        public decimal? sulco01 { get; set; }
        public decimal? sulco02 { get; set; }
        public decimal? sulco03 { get; set; }
        public decimal? sulco04 { get; set; }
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
