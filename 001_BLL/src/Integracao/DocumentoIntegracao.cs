/*
 * Business layer over the document-integration repositories. It stores documents, lists them by
 * registration and status, updates a document's status and lists a document's composition lines.
 * It also forwards the XML export lookup and the XML import request straight to the repository.
 * Each method builds its own repository, so calls share no state and need no particular order.
 */
namespace BLL.Integracao
{
    using System.Collections.Generic;
    using System.Linq;
    using DAL.Repositorio.Integracao;
    using Model.Enums.Integracao;
    using Model.FuncaoSchema.Saida;
    using Model.Integracao;

    public class DocumentoIntegracao
    {
        public void inserir(Model.Integracao.DocumentoIntegracao documento)
        {
            var documentoIntegracaoRepositorio = new DAL.Repositorio.Integracao.DocumentoIntegracao();
            documentoIntegracaoRepositorio.inserir(documento);
        }

        public List<Model.Integracao.DocumentoIntegracao> buscarPorTipo(long idCadastro, Model.Enums.Integracao.Situacao situacao)
        {
            List<Model.Integracao.DocumentoIntegracao> result = null;
            var repositorio = new DAL.Repositorio.Integracao.DocumentoIntegracao();
            // Both conditions must hold: a document is listed only if it belongs to idCadastro and
            // is currently in the given status.
            result = repositorio.getWhere(x => x.idCadastroIntegracao_id == idCadastro && x.situacao == situacao).ToList();
            if (result == null)
            {
                result = new List<Model.Integracao.DocumentoIntegracao>();
            }

            return result;
        }

        public void atualizaDocumento(Model.Integracao.DocumentoIntegracao documento)
        {
            DAL.Repositorio.Integracao.DocumentoIntegracao repositorio = new DAL.Repositorio.Integracao.DocumentoIntegracao();
            // The stored row is loaded by the key of the passed document and only situacao is
            // copied onto it, so other fields changed on the argument are not saved.
            Model.Integracao.DocumentoIntegracao model = repositorio.get(documento.key());
            model.situacao = documento.situacao;
            repositorio.alterar(model);
        }

        public DocumentoEletronicoExportarXml buscaXML(int tipoDocumento, string chaveAcesso, int finalidade)
        {
            DAL.Repositorio.Integracao.DocumentoIntegracao repositorio = new DAL.Repositorio.Integracao.DocumentoIntegracao();
            // The repository's result is returned as built, with no checks or changes here.
            var retorno = repositorio.buscaXML(tipoDocumento, chaveAcesso, finalidade);
            return retorno;
        }

        public List<Model.Integracao.DocumentoIntegracaoComposicao> buscarComposicao(long idDocumento)
        {
            List<Model.Integracao.DocumentoIntegracaoComposicao> result = null;
            var repositorio = new DAL.Repositorio.Integracao.DocumentoIntegracaoComposicao();
            // Lines are matched on the parent document id; a document without composition lines
            // yields an empty list.
            result = repositorio.getWhere(x => x.idDocumentoIntegracao_id == idDocumento).ToList();

            if (result == null)
            {
                result = new List<Model.Integracao.DocumentoIntegracaoComposicao>();
            }

            return result;
        }

        public ConhecimentoImportarXml importaXML(int pnGrupo, int pnEmpresa, int pnFilial, int pnUnidade, int pnCodigoUsuario, string pcChaveAcesso, bool pbIgnorarCriticas, bool pbUmCTePorNota, bool pbReutilizarNotas, int? pnCTRCFilial, int? pnCTRCUnidade, int? pnCTRCDiferenciadorNumero, int? pnCTRCSerie, int? pnCTRCNumero, int? pnSequenciaAutomatica)
        {
            DAL.Repositorio.Integracao.DocumentoIntegracao repositorio = new DAL.Repositorio.Integracao.DocumentoIntegracao();
            // All fifteen arguments are forwarded unchanged and in the same order, including nulls
            // for the optional CTRC values and pnSequenciaAutomatica.
            return repositorio.importaXML(pnGrupo, pnEmpresa, pnFilial, pnUnidade, pnCodigoUsuario, pcChaveAcesso, pbIgnorarCriticas, pbUmCTePorNota, pbReutilizarNotas, pnCTRCFilial, pnCTRCUnidade, pnCTRCDiferenciadorNumero, pnCTRCSerie, pnCTRCNumero, pnSequenciaAutomatica);
        }
    }
}
