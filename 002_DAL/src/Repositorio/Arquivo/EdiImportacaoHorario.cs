using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio.Arquivo
{
    /// <summary>
    /// Schedules of the EDI imports; read by key (id) or by filter.
    /// </summary>
    public class EdiImportacaoHorario : Repositorio<Model.Arquivo.EdiImportacaoHorario>, IDisposable
    {
        public EdiImportacaoHorario() : base() { }

        public EdiImportacaoHorario(ITransacao trx) : base(trx) { }
    }
}
