/*
 * Business-layer access to branch records, with a predicate query, a lookup by group, company and
 * branch key, and a lookup by CNPJ. The first two methods dispose their repository through a using
 * block.
 */
using DAL.Repositorio;
using Model;
using Model.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Repositorio.FuncaoSchema;
using System.Linq.Expressions;


namespace BLL
{
    public class Filial
    {
        public List<Model.Filial> Select(Expression<Func<Model.Filial, bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.Filial _Filial = new DAL.Repositorio.Filial())
                {
                    return _Filial.Select(pPredicate);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.error(ToString(), ex);
                // The rethrown exception carries only the message, so callers lose the original
                // exception type and stack trace.
                throw new Exception(ex.Message);
            }
        }

        public Model.Filial Select(int pGrupo, int pEmpresa, int pFilial)
        {
            using (DAL.Repositorio.Filial _Filial = new DAL.Repositorio.Filial())
            {
                return _Filial.get(pGrupo, pEmpresa, pFilial);
            }
        }

        public Model.Filial buscarFilial(string cnpj)
        {
            DAL.Repositorio.Filial daoFilial = new DAL.Repositorio.Filial();
            // Gives null when no branch has this CNPJ, and the first match when several do.
            return daoFilial.getWhere(x => x.cnpj == cnpj).FirstOrDefault();
        }
    }
    
}
