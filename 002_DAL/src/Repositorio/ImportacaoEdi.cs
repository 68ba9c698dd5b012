/*
 * Repository over Model.ImportacaoEdi that also runs the EDI processing functions. Each method
 * builds the matching descriptor from FuncaoSchema.Ixlanor (Funcoes) and runs it through the
 * inherited executaFuncao. It returns the first row, mapped to the output type of the same name in
 * Model.FuncaoSchema.Ixlanor (Saida). The arguments are forwarded unchanged and in order, nulls
 * included.
 */
using DAL.Repositorio.Base;
using System;
using System.Linq;
using Funcoes = DAL.Repositorio.FuncaoSchema.Ixlanor;
using Saida = Model.FuncaoSchema.Ixlanor;

namespace DAL.Repositorio
{
    /// <summary>
    /// EDI import definitions (public.importacaoedi) and the import functions of the EDI types.
    /// </summary>
    public class ImportacaoEdi : Repositorio<Model.ImportacaoEdi>, IDisposable
    {
        public ImportacaoEdi() : base() { }

        /// <summary>
        /// Hands the given ITransacao to the base repository; the parameterless constructor leaves
        /// that choice to the base.
        /// </summary>
        public ImportacaoEdi(ITransacao trx) : base(trx) { }

        public Saida.ExtratoBancarioProcessarImportacaoArquivoEdi extratoBancarioProcessarImportacaoArquivoEdi(int? usuario, long? id, long? idArquivoEdiImportado, string parametrosAdicionais)
        {
            // FirstOrDefault keeps only the first row. If the function returns no rows, the result
            // is the type's default instead of an exception.
            return executaFuncao<Saida.ExtratoBancarioProcessarImportacaoArquivoEdi>(new Funcoes.ExtratoBancarioProcessarImportacaoArquivoEdi(usuario, id, idArquivoEdiImportado, parametrosAdicionais)).FirstOrDefault();
        }

        /// <summary>
        /// Same shape as the bank statement import: user, id, imported file id and additional
        /// parameters.
        /// </summary>
        public Saida.DebitoDiretoAutorizadoProcessarImportacaoArquivoEdi debitoDiretoAutorizadoProcessarImportacaoArquivoEdi(int? usuario, long? id, long? idArquivoEdiImportado, string parametrosAdicionais)
        {
            return executaFuncao<Saida.DebitoDiretoAutorizadoProcessarImportacaoArquivoEdi>(new Funcoes.DebitoDiretoAutorizadoProcessarImportacaoArquivoEdi(usuario, id, idArquivoEdiImportado, parametrosAdicionais)).FirstOrDefault();
        }

        /// <summary>
        /// Same four arguments and the same first-row-only result as the two methods above.
        /// </summary>
        public Saida.ContaCorrenteProcessarImportacaoArquivoEdi contaCorrenteProcessarImportacaoArquivoEdi(int? usuario, long? id, long? idArquivoEdiImportado, string parametrosAdicionais)
        {
            return executaFuncao<Saida.ContaCorrenteProcessarImportacaoArquivoEdi>(new Funcoes.ContaCorrenteProcessarImportacaoArquivoEdi(usuario, id, idArquivoEdiImportado, parametrosAdicionais)).FirstOrDefault();
        }

        /// <summary>
        /// Unlike the import methods, this takes the EDI file id and an operation type instead of
        /// an id and an imported file id.
        /// </summary>
        public Saida.XmlEmissaoNotaFiscalEntradaProcessarVinculoEdi xmlEmissaoNotaFiscalEntradaProcessarVinculoEdi(int? usuario, long? idArquivoEdi, int? tipoOperacao, string parametrosAdicionais)
        {
            return executaFuncao<Saida.XmlEmissaoNotaFiscalEntradaProcessarVinculoEdi>(new Funcoes.XmlEmissaoNotaFiscalEntradaProcessarVinculoEdi(usuario, idArquivoEdi, tipoOperacao, parametrosAdicionais)).FirstOrDefault();
        }

        /// <summary>
        /// Takes both the import definition id and the file id, plus one record id.
        /// </summary>
        public Saida.ArquivoEdiProcessarImportacao arquivoEdiProcessarImportacao(int? usuario, long? idImportacaoEdi, long? idArquivoEdi, long? idRegistro, string parametrosAdicionais)
        {
            return executaFuncao<Saida.ArquivoEdiProcessarImportacao>(new Funcoes.ArquivoEdiProcessarImportacao(usuario, idImportacaoEdi, idArquivoEdi, idRegistro, parametrosAdicionais)).FirstOrDefault();
        }

        /// <summary>
        /// The 32 parameters mirror the OcorrenciaIncluiAutomaticamente constructor one to one.
        /// Many share the type int?, so swapping two of them still compiles and silently sends
        /// values to the wrong positions.
        /// </summary>
        public Saida.OcorrenciaIncluiAutomaticamente GravarOcorrencia(int? pngrupo, int? pnempresa, int? pnfilial, int? pnunidade, int? pndiferenciadornumero, int? pnserie, int? pnnumero, int? pnnumeronotafiscal, int? pnfilialdigitado, int? pnunidadedigitado, int? pnsequencia, int? pntipodocumento, string pccnpjcpfcodigo, int? pnocorrencia, string pcobservacao, int? pnmotivo, int? pnocorrenciacliente, int? pnobservacaoocorrenciacliente, string pcobservacaocliente, DateTime? pddtocorrencia, DateTime? pddtagendamento, DateTime? pddtquitacao, int? pnfilialreclamacao, int? pnunidadereclamacao, string pccontato, int? pnusuariodigitacao, int? pnnavio, int? pnsetor, DateTime? pddtemissao, string pjparametrosadicionais, int? pntipoinclusao, int? pnatualizar)
        {
            // Only the first returned row is kept; when no row comes back, the result is the
            // type's default.
            return executaFuncao<Saida.OcorrenciaIncluiAutomaticamente>(new Funcoes.OcorrenciaIncluiAutomaticamente(pngrupo, pnempresa, pnfilial, pnunidade, pndiferenciadornumero, pnserie, pnnumero, pnnumeronotafiscal, pnfilialdigitado, pnunidadedigitado, pnsequencia, pntipodocumento, pccnpjcpfcodigo, pnocorrencia, pcobservacao, pnmotivo, pnocorrenciacliente, pnobservacaoocorrenciacliente, pcobservacaocliente, pddtocorrencia, pddtagendamento, pddtquitacao, pnfilialreclamacao, pnunidadereclamacao, pccontato, pnusuariodigitacao, pnnavio, pnsetor, pddtemissao, pjparametrosadicionais, pntipoinclusao, pnatualizar)).FirstOrDefault();
        }
    }
}
