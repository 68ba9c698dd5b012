/*
 * Holds one service log entry: the service, the time, the kind and origin, the message and its
 * context, and optional fiscal document fields. Logger fills those document fields only through
 * its document overloads. key is sequencia alone.
 */
using System;

namespace Logger.Model
{
    /// <summary>
    /// An entry of the service log (manutencao.logservico).
    /// </summary>
    public class LogServico : IModel
    {
        public int sequencia { get; set; }
        public int codigoServico { get; set; }
        public DateTime dataHora { get; set; }
        /// <summary>
        /// Stores the TipoLog number, 1 for Erro and 2 for Debug.
        /// </summary>
        public int tipoLog { get; set; }
        public string rotina { get; set; }
        public string mensagem { get; set; }
        public string contexto { get; set; }
        public int? tipoDocumento { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int? diferenciadorNumero { get; set; }
        public int? serie { get; set; }
        public long? numeroSequencia { get; set; }
        public string CNPJCPFCodigoEmissor { get; set; }
        public DateTime? dtEmissao { get; set; }
        public string usuariosistema { get; set; }
        public string computador { get; set; }
        public string chaveAcesso { get; set; }
        public long? seq_gerardocumentoautomatico { get; set; }

        public virtual GerenciamentoServico gerenciamentoServico { get; set; }

        public object[] key()
        {
            return new object[] { sequencia };
        }
    }
}
