/*
 * Builds the call to fnc_cadastro_deparapendente_acon from a group, a company and a document code
 * string.
 */
namespace DAL.Repositorio.FuncaoSchema
{
    public class CadastroDeparapendenteAcon : Funcao
    {
        public CadastroDeparapendenteAcon(int pGrupo, int pEmpresa, string pCnpjCpfCodigo)
        {
            execute(pGrupo, pEmpresa, pCnpjCpfCodigo);
        }

        private void execute(int pGrupo, int pEmpresa, string pCnpjCpfCodigo)
        {

            this.nome = "fnc_cadastro_deparapendente_acon";
            // A constant 1 is appended as a fourth argument that callers cannot set.
            this.parametros = new object[] { pGrupo, pEmpresa, pCnpjCpfCodigo, 1 };
        }
    }
}
