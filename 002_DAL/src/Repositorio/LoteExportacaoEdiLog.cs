/*
 * Reads and writes Model.LoteExportacaoEdiLog rows. Buscar finds one entry by Grupo, Empresa,
 * Sequencia and SequenciaLog. Inserir and Alterar wrap the base insert and update behind a key
 * lookup and log failures instead of throwing. The class declares no delete wrapper of its own.
 */
using System;
using System.Linq;
using DAL.Repositorio.Base;
using Model;

namespace DAL.Repositorio
{
    public class LoteExportacaoEdiLog : Repositorio<Model.LoteExportacaoEdiLog>, IDisposable
    {
        public LoteExportacaoEdiLog()
            : base()
        {
        }

        public LoteExportacaoEdiLog(ITransacao trx)
            : base(trx)
        {
        }

        #region Funções

        public Model.LoteExportacaoEdiLog Buscar(int pGrupo, int pEmpresa, long pSequencia, int pSequenciaLog)
        {
            // All four values must match; the result is null when no entry does.
            return getWhere(x => x.Grupo == pGrupo && x.Empresa == pEmpresa && x.Sequencia == pSequencia && x.SequenciaLog == pSequenciaLog).FirstOrDefault();
        }

        #endregion

        #region Insere, Altera, Deleta

        public Model.LoteExportacaoEdiLog Inserir(Model.LoteExportacaoEdiLog pLoteExportacaoEdiLog)
        {
            // A found row is returned as is with a debug log, so a repeated Inserir doesn't write
            // a second copy.
            Model.LoteExportacaoEdiLog retorno = get(pLoteExportacaoEdiLog.key());
            if (retorno == null)
            {
                try
                {
                    retorno = insert(pLoteExportacaoEdiLog);
                    return retorno;
                }
                catch (Exception erro)
                {
                    // retorno is still the null from the lookup, because insert threw before
                    // assigning it.
                    Logger.Logger.error(ToString(), erro); return retorno;
                }
            }
            else
            {
                Logger.Logger.debug(ToString(), "LoteExportacaoEdiLog :" + pLoteExportacaoEdiLog.keyToString() + " Já existe");
                return retorno;
            }
        }

        public Boolean Alterar(Model.LoteExportacaoEdiLog pLoteExportacaoEdiLog)
        {
            // Update runs only when the key is found; otherwise false is returned without touching
            // the row.
            if (get(pLoteExportacaoEdiLog.key()) != null)
            {
                try
                {
                    update(pLoteExportacaoEdiLog);
                    return true;
                }
                catch (Exception erro)
                {
                    // An exception during update is logged and reported as false, the same result
                    // as a missing row.
                    Logger.Logger.error(ToString(), erro); return false;
                }
            }
            else
            {
                Logger.Logger.debug(ToString(), "LoteExportacaoEdiLog :" + pLoteExportacaoEdiLog.keyToString() + " Não Existe");
                return false;
            }
        }
        #endregion
    }
}
