namespace BLL
{
    /// <summary>
    /// EDI types of a grupo/empresa.
    /// </summary>
    public class EdiTipo
    {
        /// <summary>
        /// Returns null when the type does not exist.
        /// </summary>
        public Model.EdiTipo buscaPorChave(int grupo, int empresa, int codigo)
        {
            using (DAL.Repositorio.EdiTipo repositorio = new DAL.Repositorio.EdiTipo())
            {
                return repositorio.get(grupo, empresa, codigo);
            }
        }
    }
}
