using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Simple pre-invoices read from fuel-card and toll files (public.prenotafiscalsimples).
    /// executandoImportacao: 1 while its import runs, 2 once the import finished, 3 once it became an
    /// entry invoice.
    /// </summary>
    public class PreNotaFiscalSimples : Repositorio<Model.PreNotaFiscalSimples>, IDisposable
    {
        public PreNotaFiscalSimples() : base() { }

        public PreNotaFiscalSimples(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Next id of public.prenotafiscalsimples.
        /// </summary>
        public int sequence()
        {
            return executaFuncao<int>(new FuncaoSchema.Sequence("public.prenotafiscalsimples")).FirstOrDefault();
        }

        /// <summary>
        /// The pre-invoice already imported with this supplier, number, emission date and vehicle;
        /// null when none.
        /// </summary>
        public Model.PreNotaFiscalSimples verificaNotaImportada(string fornecedor, int? numero, DateTime dtEmissao, string veiculo)
        {
            return getWhere(x => x.fornecedor == fornecedor && x.NumeroSequencia == numero && x.DtEmissao == dtEmissao && x.veiculo == veiculo).FirstOrDefault();
        }

        /// <summary>
        /// Marks every pre-invoice of the import as finished (executandoImportacao 2) at dtFinalizacao.
        /// </summary>
        public void finalizaImportacao(DateTime dtFinalizacao, string identificadorImportacao)
        {
            foreach (Model.PreNotaFiscalSimples nota in getWhere(x => x.identificadorImportacao == identificadorImportacao).ToList())
            {
                nota.executandoImportacao = 2;
                nota.dtFinalizacaoImportacao = dtFinalizacao;
                update(nota);
            }
        }

        /// <summary>
        /// Deletes every pre-invoice of the import with its items and errors.
        /// </summary>
        public void deleta(string identificadorImportacao)
        {
            List<int> ids = getWhere(x => x.identificadorImportacao == identificadorImportacao).Select(x => x.id).ToList();
            new PreNotaFiscalSimplesItem(trx).delete(x => ids.Contains(x.idNota_id));
            new PreNotaFiscalSimplesErro(trx).delete(x => ids.Contains(x.idNota_id));
            delete(x => ids.Contains(x.id));
        }

        /// <summary>
        /// Turns the pre-invoice into an entry invoice, or records in its errors why it cannot.
        /// </summary>
        public Model.FuncaoSchema.Saida.PreNotaFiscalSimplesProcessar fncProcessaNotaSimples(Model.PreNotaFiscalSimples preNotaFiscalSimples)
        {
            return executaFuncao<Model.FuncaoSchema.Saida.PreNotaFiscalSimplesProcessar>(new FuncaoSchema.PreNotaFiscalSimplesProcessar(preNotaFiscalSimples.id)).FirstOrDefault();
        }
    }
}
