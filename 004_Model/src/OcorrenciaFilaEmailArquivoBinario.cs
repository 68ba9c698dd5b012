using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// A stored file (a proof of delivery) to attach to a queued occurrence e-mail.
    /// </summary>
    public class OcorrenciaFilaEmailArquivoBinario : Model.Base.IModel
    {
        public long idOcorrenciaFilaEmail { get; set; }
        public long idArquivoBinario { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("idOcorrenciaFilaEmail {0} ", idOcorrenciaFilaEmail);
            s.AppendFormat("idArquivoBinario {0} ", idArquivoBinario);
            return s.ToString();
        }

        /// <summary>
        /// Key order: idOcorrenciaFilaEmail, idArquivoBinario.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[2];
            key.SetValue(idOcorrenciaFilaEmail, 0);
            key.SetValue(idArquivoBinario, 1);
            return key;
        }
    }
}
