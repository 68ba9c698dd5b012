/*
 * Repository for Model.PagamentoEletronicoFreteComposicao that adds no members; all its behavior
 * comes from the generic Repositorio base.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    public class PagamentoEletronicoFreteComposicao : Repositorio<Model.PagamentoEletronicoFreteComposicao>, IDisposable
    {
        public PagamentoEletronicoFreteComposicao() { }
        public PagamentoEletronicoFreteComposicao(ITransacao trx) : base(trx) { }
    }
}
