/*
 * Looks up XmlSimConsulta records by id or by an exact match on parse and parametros, and inserts
 * new ones.
 */
namespace BLL.Ixlanor {
    using DAL.Repositorio.Ixlanor;
    using System.Linq;
    using Repositorio = DAL.Repositorio;
    
    
    public class XmlSimConsulta {
        public Model.Ixlanor.XmlSimConsulta buscaPorId(long xmlSimConsultaId) {
            return new Repositorio.Ixlanor.XmlSimConsulta().getWhere(x => x.id == xmlSimConsultaId).FirstOrDefault();
        }
        
		/// <summary>
		/// Both strings must match exactly. The first match is returned, or null when there is
		/// none.
		/// </summary>
		public Model.Ixlanor.XmlSimConsulta buscarPorParametros(string parse, string parametros) {
            return new Repositorio.Ixlanor.XmlSimConsulta().getWhere(x => x.parse == parse && x.parametros == parametros).FirstOrDefault();
        }
        
        /// <summary>
        /// Inserts the record as given, without assigning an id, and returns the repository's
        /// result.
        /// </summary>
        public Model.Ixlanor.XmlSimConsulta inserirRetorno(Model.Ixlanor.XmlSimConsulta xmlSimConsulta) {
            xmlSimConsulta  = new Repositorio.Ixlanor.XmlSimConsulta().inserir(xmlSimConsulta);
            return xmlSimConsulta;
        }
    }
}
