using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository of the occurrence e-mail configurations, and runner of their queries.
    /// </summary>
    public class OcorrenciaEmailConfiguracao : Repositorio<Model.OcorrenciaEmailConfiguracao>, IDisposable
    {
        public OcorrenciaEmailConfiguracao() : base() { }

        public OcorrenciaEmailConfiguracao(ITransacao trx) : base(trx) { }

        /// <summary>
        /// The configuration with the key of the one given; null when there is none.
        /// </summary>
        public Model.OcorrenciaEmailConfiguracao buscar(Model.OcorrenciaEmailConfiguracao ocorrenciaEmailConfiguracao)
        {
            return get(ocorrenciaEmailConfiguracao.key());
        }

        /// <summary>
        /// The body of a queued e-mail as fnc_ocorrencia_processar_motafilaemail_posicaoveiculo
        /// gives it.
        /// </summary>
        public string buscaLinkPosicaoVeiculo(long idOcorrenciaFilaEmail)
        {
            return executaFuncao<string>(new DAL.Repositorio.FuncaoSchema.OcorrenciaProcessarmotaFilaEmailPosicaoVeiculo(idOcorrenciaFilaEmail)).FirstOrDefault();
        }

        /// <summary>
        /// Runs a configuration query with its parameters (@name) and returns its rows by column.
        /// </summary>
        public List<IDictionary<string, object>> executa(string query, Dictionary<string, object> parametros)
        {
            return dynamicListFromSql(query, parametros).ToList();
        }
    }
}
