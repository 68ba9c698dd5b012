/*
 * Returns the column names a given SQL query yields. The query is run through the repository
 * inside a transaction.
 */
using System.Collections.Generic;

namespace BLL
{
    public class OcorrenciaEmailConfiguracao
    {
        public List<string> colunasSQL(string query)
        {
            using (DAL.ITransacao transacao = new DAL.Transacao().begin())
            {
                List<string> retorno = null;

                using (DAL.Repositorio.OcorrenciaEmailConfiguracao _repositorio = new DAL.Repositorio.OcorrenciaEmailConfiguracao(transacao))
                {
                    retorno = _repositorio.dynamicListColumnFromSql(query);
                    // The rollback runs after the columns are read, so whatever the query did in
                    // this transaction is undone.
                    transacao.rollback();

                }

                return retorno;
            }

        }
    }
}
