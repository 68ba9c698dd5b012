/*
 * Repository for storage configurations that adds a pass-through insert and a call to the Sequence
 * database function for arquivo.configuracaoarmazenamento.
 */
using DAL.Repositorio.Base;
using System;
using System.Linq;

namespace DAL.Repositorio.Arquivo
{
    /// <summary>
    /// External storages for stored files (arquivo.configuracaoarmazenamento).
    /// </summary>
    public class ConfiguracaoArmazenamento : Repositorio<Model.Arquivo.ConfiguracaoArmazenamento>, IDisposable
    {
        public ConfiguracaoArmazenamento() : base() { }

        public ConfiguracaoArmazenamento(ITransacao trx) : base(trx) { }

        public Model.Arquivo.ConfiguracaoArmazenamento inserir(Model.Arquivo.ConfiguracaoArmazenamento configuracaoArmazenamento)
        {
            return insert(configuracaoArmazenamento);
        }

        /// <summary>
        /// Next id of arquivo.configuracaoarmazenamento.
        /// </summary>
        public long sequence()
        {
            // The function result is read as int and widens to long; when the function yields no
            // row, FirstOrDefault gives 0 rather than null.
            return executaFuncao<int>(new DAL.Repositorio.FuncaoSchema.Sequence("arquivo.configuracaoarmazenamento")).FirstOrDefault();
        }
    }
}
