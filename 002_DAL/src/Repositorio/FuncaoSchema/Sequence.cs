namespace DAL.Repositorio.FuncaoSchema
{
    /// <summary>
    /// Next number of a series of keys (fnc_sequence): by name, e.g. "public.pneu_integracaopneu",
    /// or by name per group and company, or per group, company and branch.
    /// </summary>
    public class Sequence : Funcao
    {
        public Sequence(string nome)
            : this(nome, null, null, null)
        {
        }

        public Sequence(string nome, int grupo, int empresa)
            : this(nome, grupo, empresa, null)
        {
        }

        public Sequence(string nome, int grupo, int empresa, int filial)
            : this(nome, grupo, empresa, (int?)filial)
        {
        }

        private Sequence(string nomeSerie, int? grupo, int? empresa, int? filial)
        {
            nome = "public.fnc_sequence";
            parametros = new object[] { nomeSerie, grupo, empresa, filial, null, null, null };
        }
    }
}
