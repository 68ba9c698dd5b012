/*
 * Repository for Model.Arquivo.ExportacaoArquivoArquivoBinario whose one addition, inserir, passes
 * the record straight to the base insert and returns that call's result.
 */
using System;
using DAL.Repositorio.Base;

namespace DAL.Repositorio.Arquivo
{
    public class ExportacaoArquivoArquivoBinario : Repositorio<Model.Arquivo.ExportacaoArquivoArquivoBinario>, IDisposable
    {
        public ExportacaoArquivoArquivoBinario() : base() { }

        public ExportacaoArquivoArquivoBinario(ITransacao trx) : base(trx) { }

        public Model.Arquivo.ExportacaoArquivoArquivoBinario inserir(Model.Arquivo.ExportacaoArquivoArquivoBinario registro)
        {
            return insert(registro);
        }
    }
}
