/*
 * Wraps the settings table that holds the NorveTor URL, credentials and version data, and two
 * geocoding procedures. Every method that reads the table takes the first row from getAll, so the
 * code treats that row as the only one that matters. Each method opens its own repository.
 */
namespace BLL
{
    using System.Linq;
    using DrateVio.Helpers;
    using Util;
    using DAL.Repositorio;
    public class AboutValsalio
    {
        public Model.AboutValsalio buscar()
        {
            return new DAL.Repositorio.AboutValsalio().getAll().FirstOrDefault();
        }
        /// <summary>
        /// Copies only dataUltimaVerificacaoNorveTor onto the stored first row and saves it; the
        /// argument's other fields are ignored. If the table is empty, the loaded row is null and
        /// the assignment throws.
        /// </summary>
        public void atualizar(Model.AboutValsalio aboutValsalio)
        {
            using (DAL.Repositorio.AboutValsalio repositorioAboutValsalio = new DAL.Repositorio.AboutValsalio())
            {
                Model.AboutValsalio aboutValsalioUpdate = repositorioAboutValsalio.getAll().FirstOrDefault();
                aboutValsalioUpdate.dataUltimaVerificacaoNorveTor = aboutValsalio.dataUltimaVerificacaoNorveTor;
                repositorioAboutValsalio.update(aboutValsalioUpdate);
            }
        }
        /// <summary>
        /// True when at least one row has both usuarioNorveTor and senhaNorveTor exactly equal to
        /// the arguments.
        /// </summary>
        public bool login(string usuario, string senha)
        {
            using (DAL.Repositorio.AboutValsalio repositorioAboutValsalio = new DAL.Repositorio.AboutValsalio())
                return repositorioAboutValsalio.getWhere(x => x.usuarioNorveTor == usuario && x.senhaNorveTor == senha).FirstOrDefault() != null ? true : false;
        }

        /// <summary>
        /// Passes every argument unchanged to the repository procedure; the repository is disposed
        /// as the result is returned.
        /// </summary>
        public Model.FuncaoSchema.Saida.GoogleAPIGeocodeProcessar GoogleAPIGeocodeProcessar(int pUsuario, int pGrupo, int pEmpresa, int pIdGoogleApiGeocode, string pOrigem, string pMetodo, string pComplemento, string pComputador)
        {
            using (var repositorioAboutValsalio = new DAL.Repositorio.AboutValsalio())
                return repositorioAboutValsalio.GoogleAPIGeocodeProcessar(pUsuario, pGrupo, pEmpresa, pIdGoogleApiGeocode, pOrigem, pMetodo, pComplemento, pComputador);
        }

        public Model.FuncaoSchema.Saida.GoogleAPIGeocodeRetornar GoogleAPIGeocodeRetornar(int pUsuario, int pGrupo, int pEmpresa)
        {
            using (var repositorioAboutValsalio = new DAL.Repositorio.AboutValsalio())
                return repositorioAboutValsalio.GoogleAPIGeocodeRetornar(pUsuario, pGrupo, pEmpresa);
        }
    }
}
