using DAL.Repositorio.Base;
using System;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Entry invoices (public.notafiscalentrada).
    /// </summary>
    public class NotaFiscalEntrada : Repositorio<Model.NotaFiscalEntrada>, IDisposable
    {
        public NotaFiscalEntrada() : base() { }

        public NotaFiscalEntrada(ITransacao trx) : base(trx) { }

        /// <summary>
        /// True when no entry invoice of the supplier has this number and emission date.
        /// </summary>
        public bool checarDuplicidadeNotaSimples(int grupo, int empresa, string fornecedor, int numero, DateTime? dtEmissao)
        {
            return !getWhere(x => x.grupo == grupo && x.empresa == empresa && x.fornecedor == fornecedor && x.numero == numero && x.dtEmissao == dtEmissao).Any();
        }

        /// <summary>
        /// True when no entry invoice of the supplier has this number, whatever its date.
        /// </summary>
        public bool checarDuplicidadeNotaSimples(int grupo, int empresa, string fornecedor, int numero)
        {
            return !getWhere(x => x.grupo == grupo && x.empresa == empresa && x.fornecedor == fornecedor && x.numero == numero).Any();
        }
    }
}
