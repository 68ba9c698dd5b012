/*
 * Runs the processing of an imported EDI file by choosing a database routine from the file's EDI
 * type and turning the routine's result into a file status. chamaFuncaoImportacao finds the type
 * through BLL.EdiTipo and calls one of the wrapper methods here. Each wrapper opens its own DAL
 * repository, passes its arguments on and disposes the repository. buscaPorId loads an import by
 * id, and GravarOcorrencia passes an occurrence record to the repository in a single call.
 */
using System;
using System.Linq;

namespace BLL
{
    public class ImportacaoEdi
    {
        /// <summary>
        /// Returns the first import whose id matches, or null when none matches; the lookup
        /// finishes inside the using block, before the repository is disposed.
        /// </summary>
        public Model.ImportacaoEdi buscaPorId(long importacaoEdiId)
        {
            Model.ImportacaoEdi ImportacaoEdi = null;

            using (DAL.Repositorio.ImportacaoEdi ImportacaoEdi_DAL = new DAL.Repositorio.ImportacaoEdi())
            {
                ImportacaoEdi = ImportacaoEdi_DAL.getWhere(x => x.id == importacaoEdiId).FirstOrDefault();
            }

            return ImportacaoEdi;
        }

        /// <summary>
        /// Forwards all arguments unchanged to the bank statement routine.
        /// </summary>
        public Model.FuncaoSchema.Ixlanor.ExtratoBancarioProcessarImportacaoArquivoEdi extratoBancarioProcessarImportacaoArquivoEdi(int? usuario, long? id, long? idArquivoEdiImportado, string parametrosAdicionais)
        {
            // Opens a repository only for this call; the return inside the using block still
            // disposes it once the result has been produced.
            using (var repositorio = new DAL.Repositorio.ImportacaoEdi())
                return repositorio.extratoBancarioProcessarImportacaoArquivoEdi(usuario, id, idArquivoEdiImportado, parametrosAdicionais);
        }

        /// <summary>
        /// Follows the same pattern as the bank statement wrapper and serves the CNAB branch of
        /// chamaFuncaoImportacao.
        /// </summary>
        public Model.FuncaoSchema.Ixlanor.DebitoDiretoAutorizadoProcessarImportacaoArquivoEdi debitoDiretoAutorizadoProcessarImportacaoArquivoEdi(int? usuario, long? id, long? idArquivoEdiImportado, string parametrosAdicionais)
        {
            using (var repositorio = new DAL.Repositorio.ImportacaoEdi())
                return repositorio.debitoDiretoAutorizadoProcessarImportacaoArquivoEdi(usuario, id, idArquivoEdiImportado, parametrosAdicionais);
        }

        /// <summary>
        /// Serves the TARIF branch; the arguments reach the repository in the order they arrive.
        /// </summary>
        public Model.FuncaoSchema.Ixlanor.ContaCorrenteProcessarImportacaoArquivoEdi contaCorrenteProcessarImportacaoArquivoEdi(int? usuario, long? id, long? idArquivoEdiImportado, string parametrosAdicionais)
        {
            using (var repositorio = new DAL.Repositorio.ImportacaoEdi())
                return repositorio.contaCorrenteProcessarImportacaoArquivoEdi(usuario, id, idArquivoEdiImportado, parametrosAdicionais);
        }

        /// <summary>
        /// Unlike the other wrappers, this one takes no import id: it is keyed by the stored EDI
        /// file id plus tipoOperacao, and chamaFuncaoImportacao passes tipoOperacao as null.
        /// </summary>
        public Model.FuncaoSchema.Ixlanor.XmlEmissaoNotaFiscalEntradaProcessarVinculoEdi xmlEmissaoNotaFiscalEntradaProcessarVinculoEdi(int? usuario, long? idArquivoEdi, int? tipoOperacao, string parametrosAdicionais)
        {
            using (var repositorio = new DAL.Repositorio.ImportacaoEdi())
                return repositorio.xmlEmissaoNotaFiscalEntradaProcessarVinculoEdi(usuario, idArquivoEdi, tipoOperacao, parametrosAdicionais);
        }

        /// <summary>
        /// Generic routine for every EDI type that has no case of its own; besides the import and
        /// file ids it also takes an idRegistro argument.
        /// </summary>
        public Model.FuncaoSchema.Ixlanor.ArquivoEdiProcessarImportacao arquivoEdiProcessarImportacao(int? usuario, long? idImportacaoEdi, long? idArquivoEdi, long? idRegistro, string parametrosAdicionais)
        {
            using (var repositorio = new DAL.Repositorio.ImportacaoEdi())
                return repositorio.arquivoEdiProcessarImportacao(usuario, idImportacaoEdi, idArquivoEdi, idRegistro, parametrosAdicionais);
        }

        /// <summary>
        /// Looks up the EDI type by the import's grupo, empresa and codigoEdiTipo and switches on
        /// its tipo code. Each case calls its routine and copies the outcome into a new
        /// RetornoProcessamentoArquivo. Example: tipo "TARIF" goes to
        /// contaCorrenteProcessarImportacaoArquivoEdi, while a tipo such as "XYZ" matches no case
        /// and goes to arquivoEdiProcessarImportacao. Matching is exact and case-sensitive, so
        /// "iibe" also takes the default path.
        /// </summary>
        public Model.EdiImportacao.RetornoProcessamentoArquivo chamaFuncaoImportacao(Model.ImportacaoEdi importacaoEdi, int codigoUsuario, long? idArquivoEdiImportado, string parametrosAdicionais)
        {
            Model.EdiImportacao.RetornoProcessamentoArquivo retArq = new Model.EdiImportacao.RetornoProcessamentoArquivo();

            switch (new BLL.EdiTipo().buscaPorChave(importacaoEdi.grupo, importacaoEdi.empresa, importacaoEdi.codigoEdiTipo).tipo)
            {
                case "IIBE":
                    { // Extrato Bancário
                        BLL.ImportacaoEdi cImportacaoEdi = new BLL.ImportacaoEdi();
                        // The specific routines get the user, the import, the stored file and
                        // parametrosAdicionais.
                        Model.FuncaoSchema.Ixlanor.ExtratoBancarioProcessarImportacaoArquivoEdi retProc = cImportacaoEdi.extratoBancarioProcessarImportacaoArquivoEdi(codigoUsuario, importacaoEdi.id, idArquivoEdiImportado, parametrosAdicionais);

                        // When the routine flags an error, the file is marked Erro and the
                        // routine's message is kept. Otherwise the file is Finalizado and
                        // erroImportacao is set to an empty string, not null.
                        retArq.situacaoArquivo = ((retProc.erro) ? Model.Enums.SituacaoArquivo.Erro : Model.Enums.SituacaoArquivo.Finalizado);
                        retArq.erroImportacao = ((retProc.erro) ? retProc.mensagem : "");
                    }
                    break;
                case "CNAB":
                    { // Débito Direto Autorizado
                        BLL.ImportacaoEdi cImportacaoEdi = new BLL.ImportacaoEdi();
                        Model.FuncaoSchema.Ixlanor.DebitoDiretoAutorizadoProcessarImportacaoArquivoEdi retProc = cImportacaoEdi.debitoDiretoAutorizadoProcessarImportacaoArquivoEdi(codigoUsuario, importacaoEdi.id, idArquivoEdiImportado, parametrosAdicionais);

                        retArq.situacaoArquivo = ((retProc.erro) ? Model.Enums.SituacaoArquivo.Erro : Model.Enums.SituacaoArquivo.Finalizado);
                        retArq.erroImportacao = ((retProc.erro) ? retProc.mensagem : "");
                    }
                    break;
                case "VINNF":
                    { // Emissão Nota Fiscal Entrada
                        BLL.ImportacaoEdi cImportacaoEdi = new BLL.ImportacaoEdi();
                        // This branch passes idArquivoEdiImportado as the file id and leaves out
                        // importacaoEdi.id, so the routine sees only the user, the stored file and
                        // parametrosAdicionais.
                        Model.FuncaoSchema.Ixlanor.XmlEmissaoNotaFiscalEntradaProcessarVinculoEdi retProc = cImportacaoEdi.xmlEmissaoNotaFiscalEntradaProcessarVinculoEdi(codigoUsuario, idArquivoEdiImportado, null, parametrosAdicionais);

                        retArq.situacaoArquivo = ((retProc.erro) ? Model.Enums.SituacaoArquivo.Erro : Model.Enums.SituacaoArquivo.Finalizado);
                        retArq.erroImportacao = ((retProc.erro) ? retProc.mensagem : "");
                    }
                    break;
                case "TARIF":
                    { // Conta-Corrente
                        BLL.ImportacaoEdi cImportacaoEdi = new BLL.ImportacaoEdi();
                        Model.FuncaoSchema.Ixlanor.ContaCorrenteProcessarImportacaoArquivoEdi retProc = cImportacaoEdi.contaCorrenteProcessarImportacaoArquivoEdi(codigoUsuario, importacaoEdi.id, idArquivoEdiImportado, parametrosAdicionais);

                        retArq.situacaoArquivo = ((retProc.erro) ? Model.Enums.SituacaoArquivo.Erro : Model.Enums.SituacaoArquivo.Finalizado);
                        retArq.erroImportacao = ((retProc.erro) ? retProc.mensagem : "");
                    }
                    break;
                // The record id is always null.
                default:
                    { // Todos os outros tipos de arquivo que não tem função "especial"
                        BLL.ImportacaoEdi cImportacaoEdi = new BLL.ImportacaoEdi();
                        Model.FuncaoSchema.Ixlanor.ArquivoEdiProcessarImportacao retProc = cImportacaoEdi.arquivoEdiProcessarImportacao(codigoUsuario, importacaoEdi.id, idArquivoEdiImportado, null, parametrosAdicionais);

                        retArq.situacaoArquivo = ((retProc.erro) ? Model.Enums.SituacaoArquivo.Erro : Model.Enums.SituacaoArquivo.Finalizado);
                        retArq.erroImportacao = ((retProc.erro) ? retProc.mensagem : "");
                    }
                    break;
            }

            // Every path sets both fields before this return, because the default case takes any
            // tipo that is not listed.
            return retArq;
        }

        /// <summary>
        /// Passes an occurrence to the repository and returns its result unchanged; nothing is
        /// checked here, so null arguments reach the repository as they are.
        /// </summary>
        public Model.FuncaoSchema.Ixlanor.OcorrenciaIncluiAutomaticamente GravarOcorrencia(int? pngrupo, int? pnempresa, int? pnfilial, int? pnunidade, int? pndiferenciadornumero, int? pnserie, int? pnnumero, int? pnnumeronotafiscal, int? pnfilialdigitado, int? pnunidadedigitado, int? pnsequencia, int? pntipodocumento, string pccnpjcpfcodigo, int? pnocorrencia, string pcobservacao, int? pnmotivo, int? pnocorrenciacliente, int? pnobservacaoocorrenciacliente, string pcobservacaocliente, DateTime? pddtocorrencia, DateTime? pddtagendamento, DateTime? pddtquitacao, int? pnfilialreclamacao, int? pnunidadereclamacao, string pccontato, int? pnusuariodigitacao, int? pnnavio, int? pnsetor, DateTime? pddtemissao, string pjparametrosadicionais, int? pntipoinclusao, int? pnatualizar)
        {
            // Arguments are passed by position, and many of them share the type int? or DateTime?,
            // so a reordered argument would still compile. Keep this list in the same order as the
            // repository method's parameters.
            return new DAL.Repositorio.ImportacaoEdi().GravarOcorrencia(pngrupo, pnempresa, pnfilial, pnunidade, pndiferenciadornumero, pnserie, pnnumero, pnnumeronotafiscal, pnfilialdigitado, pnunidadedigitado, pnsequencia, pntipodocumento, pccnpjcpfcodigo, pnocorrencia, pcobservacao, pnmotivo, pnocorrenciacliente, pnobservacaoocorrenciacliente, pcobservacaocliente, pddtocorrencia, pddtagendamento, pddtquitacao, pnfilialreclamacao, pnunidadereclamacao, pccontato, pnusuariodigitacao, pnnavio, pnsetor, pddtemissao, pjparametrosadicionais, pntipoinclusao, pnatualizar);
        }
    }
}
