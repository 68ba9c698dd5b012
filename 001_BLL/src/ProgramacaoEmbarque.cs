/*
 * Fetches the integration data for one ProgramacaoEmbarque integration id through the repository's
 * IntegracaoIntechlogProgramacaoEmbarqueSelect call. It returns null when that call yields null.
 * Failures are rethrown as they are, keeping their original type and stack.
 */
using System;

namespace BLL
{
    public class ProgramacaoEmbarque
    {
        public Model.FuncaoSchema.Manutencao.IntegracaoIntechLogProgramacaoEmbarqueSelect GetDadosIntegracaoIntechlog(int pIdIntegracaoProgramacaoEmbarque)
        {
            Model.FuncaoSchema.Manutencao.IntegracaoIntechLogProgramacaoEmbarqueSelect retorno = null;

            try
            {
                using (DAL.Repositorio.ProgramacaoEmbarque repositorio = new DAL.Repositorio.ProgramacaoEmbarque())
                {
                    var dados = repositorio.IntegracaoIntechlogProgramacaoEmbarqueSelect(pIdIntegracaoProgramacaoEmbarque);

                    if(dados != null)
                    {
                        retorno = new Model.FuncaoSchema.Manutencao.IntegracaoIntechLogProgramacaoEmbarqueSelect();
                        retorno = dados;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            // retorno stays null unless the repository returned data.
            return retorno;
        }

    }
}
