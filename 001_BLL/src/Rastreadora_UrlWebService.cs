/*
 * Looks up the Rastreadora_UrlWebService row for a tracker id through its repository, which is
 * disposed after the call.
 */
using Logger;
using System;
using System.Linq.Expressions;
using System.Web;

namespace BLL
{
    public class Rastreadora_UrlWebService
    {
        public Model.Rastreadora_UrlWebService select(int pIdRastreadora)
        {
            try
            {
                using (DAL.Repositorio.Rastreadora_UrlWebService repositorio = new DAL.Repositorio.Rastreadora_UrlWebService())
                {
                    return repositorio.select(pIdRastreadora);
                }
            }
            catch (Exception ex)
            {

                // A failure is logged under this type's name. It is then rethrown as a new
                // Exception with only the original message, so the caller does not see the
                // original exception type.
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }
    }
}
