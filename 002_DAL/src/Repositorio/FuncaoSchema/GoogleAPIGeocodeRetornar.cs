/*
 * Describes a call to manutencao.fnc_googleapigeocode_retornar, storing user, group, company and
 * pCamposAdicionais in that order in parametros.
 */
namespace DAL.Repositorio.FuncaoSchema
{
    public class GoogleAPIGeocodeRetornar : Funcao
    {
        public GoogleAPIGeocodeRetornar(int pUsuario, int pGrupo, int pEmpresa, string pCamposAdicionais)
        {
            execute(pUsuario, pGrupo, pEmpresa, pCamposAdicionais);
        }

        private void execute(int pUsuario, int pGrupo, int pEmpresa, string pCamposAdicionais)
        {

            this.nome = "manutencao.fnc_googleapigeocode_retornar";
            this.parametros = new object[] { pUsuario, pGrupo, pEmpresa, pCamposAdicionais };
        }
    }
}
