/*
 * Returns the service information list straight from the repository; integraCliente reads the same
 * data to build its service report.
 */
namespace BLL
{
    using DrateVio.Helpers;
    using Util;
    using DAL;
    using DAL.Repositorio;
    using System.Collections.Generic;
    using Model.FuncaoSchema.Saida;
    using Model.FuncaoSchema.Entrada;
    using Newtonsoft.Json;

    public class ClienteServico
    {

        public List<InformacoesServico> buscainformacoesServico()
        {
            return new DAL.Repositorio.ClienteServico().buscaInformacoesServico();
        }
    }
}
