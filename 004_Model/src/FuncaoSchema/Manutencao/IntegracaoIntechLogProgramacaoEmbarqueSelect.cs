namespace Model.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Result of the function that reads the shipment schedule of a partner integration log;
    /// id is the log it was read for.
    /// </summary>
    public class IntegracaoIntechLogProgramacaoEmbarqueSelect
    {
        public long id { get; set; }
    }
}
