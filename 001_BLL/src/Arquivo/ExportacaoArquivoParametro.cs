/*
 * Lists every parameter row whose idExportacaoArquivo_Id equals the given id, or an empty list
 * when there are none.
 */
namespace BLL.Arquivo {
    using System.Collections.Generic;
    using System.Linq;
    using DAL.Repositorio.Arquivo;
    using Model;
    using Model.Enums;
    using Repositorio = DAL.Repositorio;

    public class ExportacaoArquivoParametro {
        public List<Model.Arquivo.ExportacaoArquivoParametro> buscaTodosPorIdExportacao(long exportacaoArquivoId) {
            Repositorio.Arquivo.ExportacaoArquivoParametro repo = new Repositorio.Arquivo.ExportacaoArquivoParametro();
            List<Model.Arquivo.ExportacaoArquivoParametro> lista = repo.getWhere(x => x.idExportacaoArquivo_Id == exportacaoArquivoId).ToList();
            return lista;
        }
    }
}
