using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Tyre integration settings of a grupo/empresa (integracaopneu_configuracao).
    /// </summary>
    public class IntegracaoPneu_Configuracao : Model.Base.IModel
    {
        /// <summary>
        /// Entity of the tyre-integration settings of one grupo/empresa: the integrator
        /// (idintegracaopneu), server type, access credentials and a generated token with its
        /// validity date, plus three integer switches for automatic integration. Keyed only by id.
        /// </summary>
        public int id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int idintegracaopneu { get; set; }
        public int tiposervidorintegracao { get; set; }
        public string usuarioacesso { get; set; }
        public string senhaacesso { get; set; }
        public string tokengerado { get; set; }
        /// <summary>
        /// Nullable, so a row can be stored before any token validity date is known.
        /// </summary>
        public DateTime? dtvalidadetokengerado { get; set; }
        /// <summary>
        /// The three integrarautomaticamente fields are plain ints, not bools, so any integer value
        /// can be stored in them.
        /// </summary>
        public int integrarautomaticamentefilial { get; set; }
        public int integrarautomaticamentepneu { get; set; }
        public int integrarautomaticamentemarcamodelopneu { get; set; }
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
