namespace DAL.Repositorio.FuncaoSchema
{
    /// <summary>
    /// Call that schedules the next run of every automatic EDI whose interval has passed.
    /// </summary>
    public class EdiAutomaticoLogGerar : Funcao
    {
        public EdiAutomaticoLogGerar()
        {
            this.nome = "public.fnc_ediautomaticolog_gerar";
            this.parametros = new object[] { };
        }
    }
}
