using System;

namespace Model.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Result of the function that reads the collection order of a partner integration log: the
    /// log id and the pickup it names.
    /// </summary>
    public class IntegracaoIntechLogColetaSelect
    {
        public long id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int diferenciadornumero { get; set; }
        public int serie { get; set; }
        public int numero { get; set; }
        public DateTime? dtcoleta { get; set; }
        public string remetente { get; set; }
        public string veiculo { get; set; }
        public string motorista { get; set; }
    }
}
