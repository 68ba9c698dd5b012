/*
 * Repository for the Model.Arquivo.ArmazenamentoSincronizacao entity, built on the generic
 * Repositorio base. Every base call (Find, Add, Where, raw function calls) runs on the shared
 * transaction object and is followed by a save. inserir looks the record up by its key before
 * adding it and refuses duplicates. sequence reads the next value by calling a database function.
 * buscaPorId filters on id.
 */
using System;
using System.Linq;
using DAL.Repositorio.Base;

namespace DAL.Repositorio.Arquivo
{
    public class ArmazenamentoSincronizacao : Repositorio<Model.Arquivo.ArmazenamentoSincronizacao>, IDisposable
    {
        /// <summary>
        /// The base parameterless constructor creates its own Transacao, so this repository is not
        /// part of any outside unit of work.
        /// </summary>
        public ArmazenamentoSincronizacao()
        {
        }

        /// <summary>
        /// Shares the caller's transaction, so this repository's saves go through the caller's
        /// context.
        /// </summary>
        public ArmazenamentoSincronizacao(ITransacao trx) : base(trx)
        {
        }

        public Model.Arquivo.ArmazenamentoSincronizacao inserir(Model.Arquivo.ArmazenamentoSincronizacao armazenamentoSincronizacao)
        {
            // get uses Find on the values from key(), so the duplicate check matches on the
            // entity's primary key.
            Model.Arquivo.ArmazenamentoSincronizacao registro = get(armazenamentoSincronizacao.key());

            if (registro == null)
            {
                try
                {
                    registro = insert(armazenamentoSincronizacao);
                }
                catch (Exception e)
                {
                    Logger.Logger.error(ToString(), e);
                    // registro is still null here because insert threw before assigning it, so
                    // callers see null instead of an exception.
                    return registro;
                }
            }
            else
            {
                Logger.Logger.debug(ToString(), "ArmazenamentoSincronizacao :" + armazenamentoSincronizacao.keyToString() + " Já existe", (string)null);
                // A duplicate key is logged at debug level and then raised to the caller as an
                // exception.
                throw new Exception("ArmazenamentoSincronizacao :" + armazenamentoSincronizacao.keyToString() + " Já existe");
            }

            return registro;
        }

        public int sequence()
        {
            // If the function returns no rows, FirstOrDefault yields 0, not this initial value.
            int sequencia = int.MinValue;
            try
            {
                // Becomes "select * from" the Sequence function with its parameters bound as @p0,
                // @p1 and so on.
                sequencia = executaFuncao<int>(new DAL.Repositorio.FuncaoSchema.Sequence("arquivo.armazenamentosincronizacao")).FirstOrDefault();
            }
            catch (Exception e)
            {
                Logger.Logger.error(ToString(), e);
                // Only the message is passed on to the caller; the full exception is in the log.
                throw new Exception(e.Message);
            }
            return sequencia;
        }

        public Model.Arquivo.ArmazenamentoSincronizacao buscaPorId(long armazenamentoSincronizacaoId)
        {
            // This instance is replaced by the query result, so the method returns null when no
            // row has the id.
            Model.Arquivo.ArmazenamentoSincronizacao registro = new Model.Arquivo.ArmazenamentoSincronizacao();
            try
            {
                registro = getWhere(x => x.id == armazenamentoSincronizacaoId).FirstOrDefault();
            }
            catch (Exception e)
            {
                Logger.Logger.error(ToString(), e);
                throw new Exception(e.Message);
            }
            return registro;
        }
    }
}
