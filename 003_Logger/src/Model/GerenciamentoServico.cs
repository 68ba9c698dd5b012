/*
 * Holds one registered service row, with its parameters and log entries as navigation collections.
 * key returns codigoServico alone, so one code stands for one service.
 */
using Logger.Util.Enums;
using System;
using System.Collections.Generic;

namespace Logger.Model
{
    /// <summary>
    /// A registered service (manutencao.gerenciamentoservico).
    /// </summary>
    public class GerenciamentoServico : IModel
    {
        /// <summary>
        /// Both collections start empty, so a new service can be looped over or added to without a
        /// null check.
        /// </summary>
        public GerenciamentoServico()
        {
            this.gerenciamentoServicoParametros = new List<GerenciamentoServicoParametro>();
            this.logServicos = new List<LogServico>();
        }

        /// <summary>
        /// Sets only the code; every other field keeps its default.
        /// </summary>
        public GerenciamentoServico(int codigoServico) : this()
        {
            this.codigoServico = codigoServico;
        }

        public int codigoServico { get; set; }
        public string nome { get; set; }
        public string descricao { get; set; }
        public string versao { get; set; }
        public Status? status { get; set; }
        public DateTime? dtUltimaExecucao { get; set; }

        public virtual ICollection<GerenciamentoServicoParametro> gerenciamentoServicoParametros { get; set; }
        public virtual ICollection<LogServico> logServicos { get; set; }

        public object[] key()
        {
            return new object[] { codigoServico };
        }
    }
}
