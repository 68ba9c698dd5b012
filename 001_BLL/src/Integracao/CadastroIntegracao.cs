/*
 * Reads integration registrations through the data repository, either all of them or one by id.
 * Each call opens its own repository and disposes it when the call ends.
 */
using DAL.Repositorio.Integracao;
using Model.Integracao;
using System.Collections.Generic;
using System.Linq;
namespace BLL.Integracao
{
    public class CadastroIntegracao
    {
        public List<Model.Integracao.CadastroIntegracao> buscar()
        {
            using (var repositorio = new DAL.Repositorio.Integracao.CadastroIntegracao())
                return repositorio.buscarTodos();
        }

        public Model.Integracao.CadastroIntegracao buscaPorId(long idCadastroIntegracao)
        {
            Model.Integracao.CadastroIntegracao retorno = null;
            using (var repositorio = new DAL.Repositorio.Integracao.CadastroIntegracao())
            {
                // FirstOrDefault yields null when no registration has this id, and that null is
                // what the method returns.
                retorno = repositorio.getWhere(x => x.id == idCadastroIntegracao).FirstOrDefault();
            }

            return retorno;
        }

    }
}
