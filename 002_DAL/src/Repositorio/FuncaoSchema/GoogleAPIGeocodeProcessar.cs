/*
 * Describes a call to manutencao.fnc_googleapigeocode_processar that carries a user, group,
 * company, a geocode record id and five free-text strings.
 */
namespace DAL.Repositorio.FuncaoSchema
{
    public class GoogleAPIGeocodeProcessar : Funcao
    {
        public GoogleAPIGeocodeProcessar(int pUsuario, int pGrupo, int pEmpresa, int pIdGoogleApiGeocode, string pOrigem, string pMetodo, string pComplemento, string pComputador, string pCamposAdicionais)
        {
            execute(pUsuario, pGrupo, pEmpresa, pIdGoogleApiGeocode, pOrigem, pMetodo, pComplemento, pComputador, pCamposAdicionais);
        }

        private void execute(int pUsuario, int pGrupo, int pEmpresa, int pIdGoogleApiGeocode, string pOrigem, string pMetodo, string pComplemento, string pComputador, string pCamposAdicionais)
        {
            this.nome = "manutencao.fnc_googleapigeocode_processar";
            // Array order follows the constructor's parameter order, so reordering either side
            // shifts which value lands in which function argument; null strings are kept as null.
            this.parametros = new object[] { pUsuario, pGrupo, pEmpresa, pIdGoogleApiGeocode, pOrigem, pMetodo, pComplemento, pComputador, pCamposAdicionais };
        }
    }
}
