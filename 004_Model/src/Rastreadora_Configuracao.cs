/*
 * Tracker settings row keyed by its id alone. It holds the integration database connection, run
 * intervals, per-feature int flags, last-read record ids, and a token with its expiry. Every
 * property is a plain get/set, so no value is validated or kept in step with another here.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Tracker settings of a grupo/empresa (rastreadora_configuracao).
    /// </summary>
    public class Rastreadora_Configuracao : Model.Base.IModel
    {
        public int id { get; set; }
        public int idrastreadora { get; set; }
        public int grupo { get; set; }
        /// <summary>
        /// A short here, while Rastreadora_Conta and Rastreadora_Veiculo use int, so copying their
        /// empresa into this field needs an explicit cast.
        /// </summary>
        public short empresa { get; set; }
        public int tiposervidorintegracao { get; set; }
        public string nomebancodados { get; set; }
        public string hostbancodados { get; set; }
        /// <summary>
        /// Nullable, so a missing port stays null rather than zero.
        /// </summary>
        public int? portabancodados { get; set; }
        public string usuario { get; set; }
        public string senha { get; set; }
        public string novasenha { get; set; }
        public int ativoexecucaoservico { get; set; }
        /// <summary>
        /// Nullable, like intervaloexecucaotelemetria, so a missing interval is null rather than
        /// zero.
        /// </summary>
        public int? intervaloexecucao { get; set; }
        public string filapositronposicao { get; set; }
        public string filapositronmensagem { get; set; }
        public int macroapigeocodebuscarlocalizacao { get; set; }
        public int tipointervaloexecucao { get; set; }
        public int ambienteemissao { get; set; }
        public string separadorretornomensagemrastreadora { get; set; }
        public int integrareventosrastreadora { get; set; }
        public int integraronixspy { get; set; }
        /// <summary>
        /// The idultimoregistro fields are nullable longs, so null stays distinct from an id of
        /// zero.
        /// </summary>
        public long? idultimoregistrospy { get; set; }
        public int integrartelemetria { get; set; }
        public long? idultimoregistrotelemetria { get; set; }
        public int tipointervaloexecucaotelemetria { get; set; }
        public int? intervaloexecucaotelemetria { get; set; }
        public int integrarstatusentrega { get; set; }
        public string token { get; set; }
        public long? idultimoregistroposicao { get; set; }
        public long? idultimoregistromensagem { get; set; }
        /// <summary>
        /// Nullable, so a token may exist with no expiry recorded.
        /// </summary>
        public DateTime? dttokenexpira { get; set; }
        public int importarodometro { get; set; }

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
