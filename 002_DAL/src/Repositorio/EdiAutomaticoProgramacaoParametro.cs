using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    /// <summary>
    /// Parameters of the scheduled runs of the automatic EDI generations.
    /// </summary>
    public class EdiAutomaticoProgramacaoParametro : Repositorio<Model.EdiAutomaticoProgramacaoParametro>, IDisposable
    {
        public EdiAutomaticoProgramacaoParametro() : base() { }

        public EdiAutomaticoProgramacaoParametro(ITransacao trx) : base(trx) { }
    }
}
