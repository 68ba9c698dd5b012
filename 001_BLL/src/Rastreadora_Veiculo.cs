/*
 * Looks up a Rastreadora_Veiculo row by configuration id, account id and antenna number through
 * its repository, which is disposed after the call.
 */
using Logger;
using System;
using System.Web;

namespace BLL
{
    public class Rastreadora_Veiculo
    {
        public Model.Rastreadora_Veiculo select(int pIdRastCfg, long pIdRastCta, string pNumeroAntena)
        {
            try
            {
                using (DAL.Repositorio.Rastreadora_Veiculo repositorio = new DAL.Repositorio.Rastreadora_Veiculo())
                {
                    return repositorio.select(pIdRastCfg, pIdRastCta, pNumeroAntena);
                }
            }
            catch (Exception ex)
            {
                // The error is logged with the type name. It is then rethrown as a plain Exception
                // holding just the message, so the original exception type does not reach the
                // caller.
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }
    }
}
