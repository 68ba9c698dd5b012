/*
 * Manages IntegracaoIntechLog_coleta rows through the generic Repositorio base and also runs one
 * schema function for an id. The CRUD methods look records up by key before inserting or updating,
 * and they turn exceptions into null or false after logging. FncIntegracaoIntechlogColetaSelect
 * builds an IntegracaoIntechlogColetaSelect function object, hands it to executaFuncao and keeps
 * only the first row as an IntegracaoIntechLogColetaSelect.
 */
using DAL.Repositorio.Base;
using Model.FuncaoSchema.Manutencao;
using Model.Manutencao;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Logger;
using DAL.Repositorio.FuncaoSchema.Manutencao;

namespace DAL.Repositorio.Manutencao
{
    public class IntegracaoIntechLog_Coleta : Repositorio<Model.Manutencao.IntegracaoIntechLog_coleta>
    {
        public IntegracaoIntechLog_Coleta() : base() { }

        public IntegracaoIntechLog_Coleta(ITransacao trx) : base(trx) { }

        public Model.Manutencao.IntegracaoIntechLog_coleta buscar(Model.Manutencao.IntegracaoIntechLog_coleta integracaoIntechLog_Coleta)
        {
            return get(integracaoIntechLog_Coleta.key());
        }

        public Model.Manutencao.IntegracaoIntechLog_coleta buscarById(long idIntegracao)
        {
            // This filters on the Id property rather than on key(), and returns the first match or
            // null when none exists.
            return (from x in getWhere(x => x.Id == idIntegracao) select x).FirstOrDefault();
        }

        public List<Model.Manutencao.IntegracaoIntechLog_coleta> buscarTodos()
        {
            return getAll().ToList();
        }

        public Model.Manutencao.IntegracaoIntechLog_coleta inserir(Model.Manutencao.IntegracaoIntechLog_coleta integracaoIntechLog_Coleta)
        {
            // A duplicate key returns the stored row unchanged and writes a debug message instead
            // of inserting.
            var step = get(integracaoIntechLog_Coleta.key());

            if (step == null)
            {
                try
                {
                    step = insert(integracaoIntechLog_Coleta);
                    return step;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return step;
                }
            }
            else
                Logger.Logger.debug(this.ToString(), "IntegracaoIntechLog_coleta :" + integracaoIntechLog_Coleta.keyToString() + " Já existe", null);
            return step;
        }

        public bool alterar(Model.Manutencao.IntegracaoIntechLog_coleta integracaoIntechLog_Coleta)
        {
            var step = get(integracaoIntechLog_Coleta.key());

            if (step != null)
            {
                try
                {
                    update(integracaoIntechLog_Coleta);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return false;
                }
            }
            else
                Logger.Logger.debug(this.ToString(), "integracaoIntechLog_Coleta :" + integracaoIntechLog_Coleta.keyToString() + " Não Existe", null);
            return false;
        }

        public bool deletar(Model.Manutencao.IntegracaoIntechLog_coleta integracaoIntechLog_Coleta)
        {
            try
            {
                // There is no prior lookup, so success means only that delete raised no exception.
                delete(integracaoIntechLog_Coleta);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return false;
        }

        public IntegracaoIntechLogColetaSelect FncIntegracaoIntechlogColetaSelect(long pIdIntegracaoColeta)
        {
            IntegracaoIntechLogColetaSelect retorno = null;
            try
            {
                System.Text.StringBuilder logParametros = new System.Text.StringBuilder();

                logParametros.AppendFormat("ID {0}, ", pIdIntegracaoColeta);

                // The long id is cast to int before it is given to the function object.
                // executaFuncao's rows are reduced with FirstOrDefault, so an empty result yields
                // null, just like a failure caught below.
                retorno = executaFuncao<IntegracaoIntechLogColetaSelect>(new IntegracaoIntechlogColetaSelect((int)pIdIntegracaoColeta)).FirstOrDefault();

                // The debug entry is written only after the function has returned without
                // throwing.
                Logger.Logger.debug(this.ToString(), "Integração Intechlog Coleta Select" + logParametros.ToString(), null);
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return retorno;

        }
    }
}
