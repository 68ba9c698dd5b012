/*
 * Looks up a Rastreadora_Configuracao row by group, company and tracker id through its repository,
 * which is disposed after the call.
 */
using Logger;
using System;
using System.Web;

namespace BLL
{
    public class Rastreadora_Configuracao
    {
        public Model.Rastreadora_Configuracao select(int pGrupo, int pEmpresa, int pIdRastreadora)
        {
            try
            {
                using (DAL.Repositorio.Rastreadora_Configuracao repositorio = new DAL.Repositorio.Rastreadora_Configuracao())
                {
                    return repositorio.select(pGrupo, pEmpresa, pIdRastreadora);
                }
            }
            catch (Exception ex)
            {
                // A failure is logged under this type's name. It is then rethrown as a plain
                // Exception holding only the original message, so the caller does not see the
                // original exception type.
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }
    }
}
