/*
 * Passes straight through to the EDI import repository. One method fetches an import by key; the
 * other runs a named database function with a parameter list and returns its string results.
 */
namespace BLL.Arquivo {
    using DAL;
    using DAL.Repositorio.Arquivo;
    using System.Collections.Generic;
    using Repositorio = DAL.Repositorio;
    
    
    public class EdiImportacao {
        public Model.Arquivo.EdiImportacao buscaPorChave(long id) {
            Repositorio.Arquivo.EdiImportacao repo = new Repositorio.Arquivo.EdiImportacao();
            
            return repo.get(id);
        }
        
        /// <summary>
        /// The function name and parameters reach the repository unchanged, with no checks here.
        /// </summary>
        public List<string> executaFuncaoGenerica(string nome, List<Model.ParametroFuncao> parametro) {
            Repositorio.Arquivo.EdiImportacao repo = new Repositorio.Arquivo.EdiImportacao();
            
            List<string> lista = repo.executaFuncaoGenerica(nome, parametro);
            
            return lista;
        }
    }
}
