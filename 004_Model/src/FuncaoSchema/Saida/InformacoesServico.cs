using System;

namespace Model.FuncaoSchema.Saida
{
    /// <summary>
    /// Result of the function that lists the services of this installation.
    /// </summary>
    public class InformacoesServico
    {
        public int? codigoServico { get; set; }
        public string nome { get; set; }
        public DateTime? dtultiMaExecucao { get; set; }
        public int? tipo { get; set; }
        public int? servicoComErro { get; set; }
        public string versao { get; set; }
    }
}
