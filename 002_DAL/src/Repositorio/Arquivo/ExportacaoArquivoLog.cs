/*
 * Repository for export log records; inserir adds nothing beyond handing the record to the base
 * insert and returning its result.
 */
using System;
using DAL.Repositorio.Base;

namespace DAL.Repositorio.Arquivo
{
    public class ExportacaoArquivoLog : Repositorio<Model.Arquivo.ExportacaoArquivoLog>, IDisposable
    {
        public ExportacaoArquivoLog() : base() { }

        public ExportacaoArquivoLog(ITransacao trx) : base(trx) { }

        public Model.Arquivo.ExportacaoArquivoLog inserir(Model.Arquivo.ExportacaoArquivoLog registro)
        {
            return insert(registro);
        }
    }
}
