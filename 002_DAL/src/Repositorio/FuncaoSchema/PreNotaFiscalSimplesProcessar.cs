namespace DAL.Repositorio.FuncaoSchema
{
    /// <summary>
    /// Call that turns a simple pre-invoice into an entry invoice, or records why it cannot.
    /// </summary>
    public class PreNotaFiscalSimplesProcessar : Funcao
    {
        public PreNotaFiscalSimplesProcessar(int pIdPreNotaFiscalSimples)
        {
            this.nome = "public.fnc_prenotafiscalsimples_processar";
            this.parametros = new object[] { pIdPreNotaFiscalSimples };
        }
    }
}
