/*
 * Repository over Model.IntegracaoPneu_Configuracao that adds only a predicate query to the
 * inherited base.
 */
using DAL.Repositorio.FuncaoSchema;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository for tyre integration settings.
    /// </summary>
    public class IntegracaoPneu_Configuracao : DAL.Repositorio.Base.Repositorio<Model.IntegracaoPneu_Configuracao>, IDisposable
    {
        public IntegracaoPneu_Configuracao()
            : base()
        {
        }

        /// <summary>
        /// Passes trx to the base so queries run under that transaction.
        /// </summary>
        public IntegracaoPneu_Configuracao(DAL.ITransacao trx)
            : base(trx)
        {
        }

        public List<Model.IntegracaoPneu_Configuracao> Select(System.Linq.Expressions.Expression<Func<Model.IntegracaoPneu_Configuracao, Boolean>> predicate)
        {
            // The expression goes to getWhere, and ToList materialises the matches immediately.
            return getWhere(predicate).ToList();
        }
    }
}
