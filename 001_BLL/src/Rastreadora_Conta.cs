/*
 * Looks up a Rastreadora_Conta row by configuration id and account code through its repository,
 * which is disposed after the call.
 */
using Logger;
using System;
using System.Web;

namespace BLL
{
    public class Rastreadora_Conta
    {
        public Model.Rastreadora_Conta select(int pIdRastCfg, string pCodigoConta)
        {

            try
            {
                using (DAL.Repositorio.Rastreadora_Conta repositorio = new DAL.Repositorio.Rastreadora_Conta())
                {
                    return repositorio.select(pIdRastCfg, pCodigoConta);
                }
            }
            catch (Exception ex)
            {
                // The error is logged with the type name. It is then replaced by a plain Exception
                // carrying only its message, so the original type is lost to the caller.
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }
    }
}
