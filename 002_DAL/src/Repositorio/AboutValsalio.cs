/*
 * Repository over Model.AboutValsalio whose two methods each run a database function through
 * executaFuncao and keep only its first row, or null when the function returns none.
 */
using DAL.Repositorio.Base;
using System;
using System.Linq;

namespace DAL.Repositorio
{
    public class AboutValsalio : Repositorio<Model.AboutValsalio>, IDisposable
    {
        public AboutValsalio() : base() { }

        public AboutValsalio(ITransacao trx) : base(trx) { }

        public Model.FuncaoSchema.Saida.GoogleAPIGeocodeRetornar GoogleAPIGeocodeRetornar(int pUsuario, int pGrupo, int pEmpresa)
        {
            // The call object's last argument is passed as null here, so only pUsuario, pGrupo and
            // pEmpresa come from the caller.
            return executaFuncao<Model.FuncaoSchema.Saida.GoogleAPIGeocodeRetornar>(new FuncaoSchema.GoogleAPIGeocodeRetornar(pUsuario, pGrupo, pEmpresa, null)).FirstOrDefault();
        }

        public Model.FuncaoSchema.Saida.GoogleAPIGeocodeProcessar GoogleAPIGeocodeProcessar(int pUsuario, int pGrupo, int pEmpresa, int pIdGoogleApiGeocode, string pOrigem, string pMetodo, string pComplemento, string pComputador)
        {
            return executaFuncao<Model.FuncaoSchema.Saida.GoogleAPIGeocodeProcessar>(new FuncaoSchema.GoogleAPIGeocodeProcessar(pUsuario, pGrupo, pEmpresa, pIdGoogleApiGeocode, pOrigem, pMetodo, pComplemento, pComputador, null)).FirstOrDefault();
        }
    }
}
