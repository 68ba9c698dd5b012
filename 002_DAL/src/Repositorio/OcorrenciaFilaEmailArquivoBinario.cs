using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository of the files attached to queued occurrence e-mails.
    /// </summary>
    public class OcorrenciaFilaEmailArquivoBinario : Repositorio<Model.OcorrenciaFilaEmailArquivoBinario>, IDisposable
    {
        public OcorrenciaFilaEmailArquivoBinario() : base() { }

        public OcorrenciaFilaEmailArquivoBinario(ITransacao trx) : base(trx) { }
    }
}
