/*
 * Repository for pre-invoice items with no members of its own. PreNotaFiscalSimples.deleta builds
 * it on its own transaction to delete items.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    /// <summary>
    /// Items of the simple pre-invoices.
    /// </summary>
    public class PreNotaFiscalSimplesItem : Repositorio<Model.PreNotaFiscalSimplesItem>, IDisposable
    {
        public PreNotaFiscalSimplesItem() : base() { }

        public PreNotaFiscalSimplesItem(ITransacao trx) : base(trx) { }
    }
}
