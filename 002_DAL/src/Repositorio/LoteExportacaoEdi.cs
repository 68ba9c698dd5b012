/*
 * Provides data access for Model.LoteExportacaoEdi rows, located by grupo, empresa and sequencia.
 * It has keyed insert, update and delete wrappers that log failures instead of throwing, and a
 * call to the Sequence schema function scoped by group and company. Inserir and Alterar both read
 * by key before writing. Sequence is the one method whose errors reach the caller.
 */
using System;
using System.Linq;
using DAL.Repositorio.Base;
using Model;

namespace DAL.Repositorio
{
    public class LoteExportacaoEdi : Repositorio<Model.LoteExportacaoEdi>, IDisposable
    {
        public LoteExportacaoEdi()
            : base()
        {
        }

        public LoteExportacaoEdi(ITransacao trx)
            : base(trx)
        {
        }

        #region Funções

        public Model.LoteExportacaoEdi Buscar(int pGrupo, int pEmpresa, long pSequencia)
        {
            // Filters on all three values; FirstOrDefault gives null when no row matches.
            return getWhere(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.sequencia == pSequencia).FirstOrDefault();
        }

        #endregion

        #region Insere, Altera, Deleta

        public Model.LoteExportacaoEdi Inserir(Model.LoteExportacaoEdi loteExportacaoEdi)
        {
            // A row already stored under the key is returned unchanged, so calling Inserir twice
            // with one key writes once and returns the stored row the second time.
            Model.LoteExportacaoEdi retorno = get(loteExportacaoEdi.key());
            if (retorno == null)
            {
                try
                {
                    retorno = insert(loteExportacaoEdi);
                    return retorno;
                }
                catch (Exception erro)
                {
                    // The result is null here, because the failed insert never assigned retorno.
                    Logger.Logger.error(ToString(), erro); return retorno;
                }
            }
            else
            {
                Logger.Logger.debug(ToString(), "LoteExportacaoEdi :" + loteExportacaoEdi.keyToString() + " Já existe");
                return retorno;
            }
        }

        public Boolean Alterar(Model.LoteExportacaoEdi loteExportacaoEdi)
        {
            // Alterar returns false both when the key is absent (debug log) and when update throws
            // (error log), so the result alone doesn't tell the two cases apart.
            if (get(loteExportacaoEdi.key()) != null)
            {
                try
                {
                    update(loteExportacaoEdi);
                    return true;
                }
                catch (Exception erro)
                {
                    Logger.Logger.error(ToString(), erro); return false;
                }
            }
            else
            {
                Logger.Logger.debug(ToString(), "LoteExportacaoEdi :" + loteExportacaoEdi.keyToString() + " Não Existe");
                return false;
            }
        }

        public Boolean Deletar(Model.LoteExportacaoEdi loteExportacaoEdi)
        {
            try
            {
                // Deletes with no existence check; any exception is logged and becomes false.
                delete(loteExportacaoEdi);
                return true;
            }
            catch (Exception erro)
            {
                Logger.Logger.error(ToString(), erro); return false;
            }
        }

        #endregion

        #region Sequence

        public Int32 Sequence(Int32 grupo, Int32 empresa)
        {
            Int32 iSequence = Int32.MinValue;

            try
            {
                // Runs the Sequence schema function with the name loteexportacaoedi, grupo and
                // empresa; an empty result makes FirstOrDefault return 0.
                iSequence = this.executaFuncao<Int32>(new DAL.Repositorio.FuncaoSchema.Sequence("loteexportacaoedi", grupo, empresa)).FirstOrDefault();
            }
            catch (Exception erro)
            {
                Logger.Logger.error(ToString(), erro);
                // Rethrows as a plain Exception with only the message, so callers must handle it.
                throw new Exception(erro.Message);
            }


            return iSequence;
        }

        #endregion
    }
}
