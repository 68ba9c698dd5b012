/*
 * Reads branches through the base repository, either by any filter the caller gives or by CNPJ.
 */
using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Repositorio
{
    public class Filial : Repositorio<Model.Filial>, IDisposable
    {
        public Filial() : base() { }

        public Filial(ITransacao trx) : base(trx) { }

        public List<Model.Filial> Select(Expression<Func<Model.Filial, bool>> pPredicate)
        {
            return getWhere(pPredicate).ToList();
        }

        /// <summary>
        /// The first branch with this CNPJ; null when none has it.
        /// </summary>
        public Model.Filial buscaFilialPorCNPJ(string cnpj)
        {
            // No ordering is applied, so if several branches share a CNPJ, which one comes first
            // is not fixed.
            return getWhere(x => x.cnpj == cnpj).FirstOrDefault();
        }
    }
}
