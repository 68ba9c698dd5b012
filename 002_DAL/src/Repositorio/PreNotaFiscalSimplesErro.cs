/*
 * Stores the errors of simple pre-invoices. inserir writes a batch by calling insert once per
 * error, in list order.
 */
using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;

namespace DAL.Repositorio
{
    /// <summary>
    /// Errors of the simple pre-invoices (public.prenotafiscalsimpleserro).
    /// </summary>
    public class PreNotaFiscalSimplesErro : Repositorio<Model.PreNotaFiscalSimplesErro>, IDisposable
    {
        public PreNotaFiscalSimplesErro() : base() { }

        public PreNotaFiscalSimplesErro(ITransacao trx) : base(trx) { }

        /// <summary>
        /// An empty list inserts nothing, and a null list throws as soon as the foreach starts.
        /// </summary>
        public void inserir(List<Model.PreNotaFiscalSimplesErro> erros)
        {
            foreach (Model.PreNotaFiscalSimplesErro erro in erros)
            {
                insert(erro);
            }
        }
    }
}
