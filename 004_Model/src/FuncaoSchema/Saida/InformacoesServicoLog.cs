/*
 * Maps one log entry row: when and by which routine it was written, its type and message, and the
 * document, user and machine it concerns.
 */
using System;

namespace Model.FuncaoSchema.Saida
{
    /// <summary>
    /// Result of the function that lists the service log entries after a given one.
    /// </summary>
    public class InformacoesServicoLog
    {
        /// <summary>
        /// Every property is a value type or a string, so an unset number reads 0 and an unset date
        /// reads DateTime.MinValue.
        /// </summary>
        public int codigoServico { get; set; }
        public DateTime dataHora { get; set; }
        public int tipoLog { get; set; }
        public string rotina { get; set; }
        public string mensagEm { get; set; }
        public string conTexto { get; set; }
        /// <summary>
        /// From tipoDocumento to dtEmissao the fields form the key of the document the entry
        /// concerns.
        /// </summary>
        public int tipoDocumento { get; set; }
        public int grupo { get; set; }
        public int emPresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int diferenciadorNumero { get; set; }
        public int serie { get; set; }
        public long numeroSequencia { get; set; }
        public string cnpjCpfCodigoEmissor { get; set; }
        public DateTime dtEmissao { get; set; }
        public int usuarioSistema { get; set; }
        public string computador { get; set; }
        public string chaveAcesso { get; set; }
        public long seq_GerarDocumentoAutomatico { get; set; }
    }
}
