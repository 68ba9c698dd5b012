using System;

namespace Model.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Result of the function that reads the shipment schedule of a partner integration log;
    /// id is the log it was read for.
    /// </summary>
    public class IntegracaoIntechLogProgramacaoEmbarqueSelect
    {
        public long id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int diferenciadornumero { get; set; }
        public int numero { get; set; }
        public DateTime? dtembarque { get; set; }
        public string veiculo { get; set; }
        public string motorista { get; set; }
        public string cliente { get; set; }
    }
}
