using System;
using System.Linq;
using DAL.Repositorio.Base;

namespace DAL.Repositorio.Arquivo
{
    public class ArquivoBinario : Repositorio<Model.Arquivo.ArquivoBinario>, IDisposable
    {
        public ArquivoBinario() : base() { }

        public ArquivoBinario(ITransacao trx) : base(trx) { }

        public Model.Arquivo.ArquivoBinario inserir(Model.Arquivo.ArquivoBinario arquivoBinario)
        {
            return insert(arquivoBinario);
        }

        /// <summary>
        /// The stored file with that id; null when there is none.
        /// </summary>
        public Model.Arquivo.ArquivoBinario buscaPorId(long id)
        {
            return get(id);
        }

        /// <summary>
        /// Next id of arquivo.arquivobinario.
        /// </summary>
        public long sequence()
        {
            return executaFuncao<int>(new DAL.Repositorio.FuncaoSchema.Sequence("arquivo.arquivobinario")).FirstOrDefault();
        }
    }
}
