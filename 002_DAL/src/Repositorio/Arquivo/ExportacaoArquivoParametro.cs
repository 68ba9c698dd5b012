/*
 * Repository for export parameter records; inserir only forwards the record to the base insert and
 * returns whatever that insert returns.
 */
using System;
using DAL.Repositorio.Base;

namespace DAL.Repositorio.Arquivo
{
    public class ExportacaoArquivoParametro : Repositorio<Model.Arquivo.ExportacaoArquivoParametro>, IDisposable
    {
        public ExportacaoArquivoParametro() : base() { }

        public ExportacaoArquivoParametro(ITransacao trx) : base(trx) { }

        public Model.Arquivo.ExportacaoArquivoParametro inserir(Model.Arquivo.ExportacaoArquivoParametro registro)
        {
            return insert(registro);
        }
    }
}
