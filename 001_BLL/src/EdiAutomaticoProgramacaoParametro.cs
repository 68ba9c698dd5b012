/*
 * Returns the programming parameter rows whose grupo, empresa, sequencia and
 * sequenciaProgramacao_id equal the log's grupo, empresa, sequencia_id and sequenciaProgramacao,
 * as an empty list when none match.
 */
using System.Collections.Generic;
using System.Linq;
using DAL.Repositorio;
using Model;

namespace BLL
{
    public class EdiAutomaticoProgramacaoParametro
    {
        public List<Model.EdiAutomaticoProgramacaoParametro> buscaParametro(Model.EdiAutomaticoLog ediAutomaticoLog)
        {
            DAL.Repositorio.EdiAutomaticoProgramacaoParametro dao = new DAL.Repositorio.EdiAutomaticoProgramacaoParametro();
            return dao.getWhere(x => x.grupo == ediAutomaticoLog.grupo
                    && x.empresa == ediAutomaticoLog.empresa
                    && x.sequencia == ediAutomaticoLog.sequencia_id
                    && x.sequenciaProgramacao_id == ediAutomaticoLog.sequenciaProgramacao)
                .ToList();
        }
    }
}
