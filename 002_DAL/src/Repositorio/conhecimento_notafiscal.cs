using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Invoices of the waybills (public.conhecimento_notafiscal).
    /// </summary>
    public class conhecimento_notafiscal : Repositorio<Model.Conhecimento_notafiscal>, IDisposable
    {
        public conhecimento_notafiscal() : base() { }

        public conhecimento_notafiscal(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Invoices of one waybill in their sequence order; empty when it has none.
        /// </summary>
        public List<Model.Conhecimento_notafiscal> BuscaNotaPkConhecimento(int? grupo, int? empresa, int? filial, int? unidade, int? diferenciadorNumero, int? serie, int? numero)
        {
            return getWhere(x => x.Grupo == grupo && x.Empresa == empresa && x.Filial == filial && x.Unidade == unidade
                    && x.DiferenciadorNumero == diferenciadorNumero && x.Serie == serie && x.Numero == numero)
                .OrderBy(x => x.SequenciaNotaFiscal).ToList();
        }

        /// <summary>
        /// The invoice of one waybill with the given NF-e access key; null when none.
        /// </summary>
        public Model.Conhecimento_notafiscal BuscaNotaPkConhecimentoChaveAcessoNF(int grupo, int empresa, int filial, int unidade, int diferenciadorNumero, int serie, int numero, string chaveAcessoNF)
        {
            return getWhere(x => x.Grupo == grupo && x.Empresa == empresa && x.Filial == filial && x.Unidade == unidade
                    && x.DiferenciadorNumero == diferenciadorNumero && x.Serie == serie && x.Numero == numero && x.ChaveAcessoNfe == chaveAcessoNF)
                .FirstOrDefault();
        }
    }
}
