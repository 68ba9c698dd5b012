/*
 * Holds one record as a flat set of auto-properties, with no validation, calculation or
 * cross-field logic, so every value is stored exactly as assigned. The identifying parts (Grupo,
 * Empresa, Filial, Unidade, DiferenciadorNumeroSequencia, Serie, NumeroSequencia) are inherited
 * from Documento. The two methods at the end read only those inherited members, so none of the
 * properties declared here affects identity. key() returns the seven parts as a boxed array, and
 * keyToString() renders the same seven parts, in the same order, as labelled text. Nullable types
 * mark values that may be absent, while plain int properties always hold a number, which is zero
 * when never set.
 */
using System;
using System.Text;
using Model.Base;

namespace Model
{
    /// <summary>
    /// Adds its own data properties on top of Documento and declares none of the key names itself,
    /// so Grupo through NumeroSequencia in the methods below resolve to Documento's members.
    /// </summary>
    public class Conhecimento : Documento, IModel
    {
		/* Constructor */
		public Conhecimento() {
		}
		
        /// <summary>
        /// Every date in this class is DateTime?, so an unset date reads as null rather than
        /// DateTime.MinValue; reading .Value on an empty one throws InvalidOperationException, so
        /// callers check HasValue first.
        /// </summary>
        public DateTime? dtinc { get; set; }
        public DateTime? dtAlt { get; set; }
        public DateTime? dTPrevisaoEntrega { get; set; }
        public DateTime? dtCancelamento { get; set; }
        public DateTime? dtExecucao { get; set; }
        /// <summary>
        /// int? codes like this one keep a missing value (null) apart from an explicit zero; a
        /// freshly constructed object has null here because the empty constructor assigns nothing.
        /// </summary>
        public int? codigoUsuario { get; set; }
        public int? semaforo { get; set; }
        /// <summary>
        /// Properties ending in _id vary in type: some are string (veiculo_id), some int?
        /// (naturezaOperacao_id), some Int64? (numeroLoteCte_id, tiponegocio_id), and tipo_id is a
        /// non-nullable int. Code copying between them must convert by the declared type, not by
        /// the suffix.
        /// </summary>
        public string veiculo_id { get; set; }
        public string cnpjCpfCodigoVeiculo { get; set; }
        public string motorista { get; set; }
        public int? naturezaOperacao_id { get; set; }
        public int? pagadorFrete { get; set; }
        /// <summary>
        /// These party fields are plain strings with no format or length rule, so null and an empty
        /// string are both accepted and stay distinct values.
        /// </summary>
        public string remetente { get; set; }
        public string destinatario { get; set; }
        public string consignatario { get; set; }
        public string redespacho { get; set; }
        /// <summary>
        /// Location is held as separate country, state and city strings, here for coleta and again
        /// for entrega, table origin and destination, and tax-calculation origin and destination.
        /// The three parts are independent, and nothing checks that a city belongs to the given
        /// state or a state to the given country.
        /// </summary>
        public string paisColeta { get; set; }
        public string ufColeta { get; set; }
        public string cidadeColeta_id { get; set; }
        public string paisEntrega { get; set; }
        public string ufEntrega { get; set; }
        public string cidadeEntrega_id { get; set; }
        /// <summary>
        /// Amounts and quantities use Decimal?, which keeps base-10 precision. Null means no value,
        /// and C# lifted arithmetic on Decimal? yields null if any operand is null, so a sum over
        /// these fields becomes null unless each term is coalesced, for example with ?? 0m.
        /// </summary>
        public Decimal? valorTotalPrestacao { get; set; }
        public int? faturado { get; set; }
        public int? filialDestino { get; set; }
        public int? unidadeDestino { get; set; }
        public int? numeroControleFormulario { get; set; }
        /// <summary>
        /// Three fixed slots rather than a collection: unused slots stay null, and a fourth would
        /// need a new property.
        /// </summary>
        public string carreta1_id { get; set; }
        public string carreta2_id { get; set; }
        public string carreta3_id { get; set; }
        /// <summary>
        /// The Tabela group (utilizarTabela through tarifaTabela, plus the origin and destination
        /// parameter, filial and unidade fields further down) stores a full table reference and its
        /// scope as plain values on this record. Because they are copies rather than object links,
        /// later changes to whatever they name are not reflected here.
        /// </summary>
        public int? utilizarTabela { get; set; }
        public int? tipoConfiguracaoTabela { get; set; }
        public string complementoTipoTabela { get; set; }
        public int? modeloTabela { get; set; }
        public int? filialTabela { get; set; }
        public int? unidadeTabela { get; set; }
        public int? codigoTabela { get; set; }
        public int? versaoTabela { get; set; }
        public int? sequenciaTabela { get; set; }
        public string paisOrigemTabela { get; set; }
        public string ufOrigemTabela_id { get; set; }
        public string cidadeOrigemTabela_id { get; set; }
        public string regiaoOrigemTabela { get; set; }
        public string paisDestinoTabela { get; set; }
        public string ufDestinoTabela_id { get; set; }
        public string cidadeDestinoTabela_id { get; set; }
        public string regiaoDestinoTabela { get; set; }
        public string condicaoEspecialTabela { get; set; }
        public int? tarifaTabela { get; set; }
        /// <summary>
        /// Flags in this class are ints, not bools, and no range is checked, so any int, including
        /// a negative one, is accepted.
        /// </summary>
        public int? calcularPesoQuantidade { get; set; }
        /// <summary>
        /// Several weight measures sit side by side (pesoBruto, pesoImpureza, peso, pesoCubado, and
        /// later pesoLiquido and pesobalanca). None is derived from another here, so setting
        /// pesoBruto does not change peso.
        /// </summary>
        public Decimal? quantidade { get; set; }
        public Decimal? pesoBruto { get; set; }
        public Decimal? pesoImpureza { get; set; }
        public Decimal? peso { get; set; }
        public Decimal? pesoCubado { get; set; }
        public Decimal? valorTotalMercadoria { get; set; }
        /// <summary>
        /// Each charge has its own Decimal? property, and valorTotalTaxas is stored separately.
        /// Nothing in this class recomputes the total when a component changes, so whoever edits a
        /// component also has to set the total to keep the two in step.
        /// </summary>
        public Decimal? valorTaxaDespacho { get; set; }
        public Decimal? valorTaxasecCat { get; set; }
        public Decimal? valorTaxaaDEme { get; set; }
        public Decimal? valorTaxaGris { get; set; }
        public Decimal? valorTaxaSeguro { get; set; }
        public Decimal? valorTaxaEntrega { get; set; }
        public Decimal? valorTaxaDescarga { get; set; }
        public Decimal? valorTaxaReembolso { get; set; }
        public Decimal? valorTaxaPedagio { get; set; }
        public Decimal? valorTotalTaxas { get; set; }
        public Decimal? valorFretePeso { get; set; }
        public Decimal? tarifaPercValorFrete { get; set; }
        public Decimal? valorFreteMercadoria { get; set; }
        public Decimal? valorDesconto { get; set; }
        public Decimal? valorLiquido { get; set; }
        public int? seguroRcfdc_id { get; set; }
        public Decimal? percSeguroRcfdc { get; set; }
        public Decimal? valorSeguroRcfdc { get; set; }
        public Decimal? percSeguroRctrc { get; set; }
        public Decimal? valorSeguroRctrc { get; set; }
        public Decimal? valorTotalSeguro { get; set; }
        public Decimal? valorMercadoriaSeguroComplementar { get; set; }
        /// <summary>
        /// The tax properties follow a base, percentage and value naming pattern
        /// (valorBaseCalculoIcms, percAliquotaIcms, valorIcms, and likewise for Iss, Pis, Cofins
        /// and the retained taxes further down). The three are independent properties, so the value
        /// is never computed here from the other two.
        /// </summary>
        public Decimal? valorBaseCalculoIcms { get; set; }
        public Decimal? percAliquotaIcms { get; set; }
        public Decimal? valorIcms { get; set; }
        public Decimal? valorIcmsSubstituicaoTributaria { get; set; }
        public Decimal? valorIcmsIsento { get; set; }
        public Decimal? valorIcmsOutros { get; set; }
        public int? complementar { get; set; }
        public Decimal? valorBaseCalculoIss { get; set; }
        public Decimal? percAliquotaIss { get; set; }
        public Decimal? valorIss { get; set; }
        public int? cargaExpressa { get; set; }
        public int? prazoPadraoEntrega { get; set; }
        public int? adicionalEntrega { get; set; }
        public int? reentrega { get; set; }
        public int? filialCtrcOrigem { get; set; }
        public int? unidadeCtrcOrigem { get; set; }
        public int? diferenciadorNumeroCtrcOrigem { get; set; }
        public int? serieCtrcOrigem { get; set; }
        public int? numeroCtrcOrigem { get; set; }
        /// <summary>
        /// Three separate observation strings are kept; this class never concatenates or trims
        /// them.
        /// </summary>
        public string observacaoPadrao { get; set; }
        public string observacaoIcms { get; set; }
        public string observacaoDigitada { get; set; }
        public int? condicaoPagamento_id { get; set; }
        public int? alterarParcelasManualmente { get; set; }
        public int? lotacao { get; set; }
        public Decimal? valorAdicionalCargaExpressa { get; set; }
        public Decimal? valorPedagioDestacado { get; set; }
        public Decimal? quantidadeEntregas { get; set; }
        public Decimal? valorAdicionaladValorem { get; set; }
        public int? tipoIcms { get; set; }
        public int? classificacaoIcms { get; set; }
        public Decimal? percTaxaAdministracao { get; set; }
        public Decimal? valorTaxaAdministracao { get; set; }
        public int? pedagioCompoeBaseCalculo { get; set; }
        /// <summary>
        /// From here on many flags are non-nullable int. An unassigned one reads 0, so, unlike the
        /// int? fields above, a missing value and an explicit 0 cannot be told apart.
        /// </summary>
        public int digitarItensNotaFiscal { get; set; }
        public int alterarContabilizacaoManualmente { get; set; }
        public int? usuarioMarkManifesto { get; set; }
        public int fReteRedespacho { get; set; }
        public int utilizarPesoBruto { get; set; }
        public int? quantidadeEtiquetas { get; set; }
        public int faturarEmissao { get; set; }
        /// <summary>
        /// The account details mix int? (bancoCedente) and strings (agenciaCedente, contaCedente,
        /// codigoCedente). Leading zeros therefore survive in the string parts but would be lost if
        /// those values were stored as numbers.
        /// </summary>
        public int? bancoCedente { get; set; }
        public string agenciaCedente { get; set; }
        public string contaCedente { get; set; }
        public string codigoCedente { get; set; }
        public string modalidadeCobranca_id { get; set; }
        public int? filialCarteira { get; set; }
        public int? unidadeCarteira { get; set; }
        public DateTime? dTAgendamentoEntrega { get; set; }
        public int icmsFrete { get; set; }
        public Decimal? quantidadeReferenciaCalculo { get; set; }
        public int? parametroOrigemTabela { get; set; }
        public int? filialOrigemTabela { get; set; }
        public int? unidadeOrigemTabela { get; set; }
        public int? parametroDestinoTabela { get; set; }
        public int? filialDestinoTabela { get; set; }
        public int? unidadeDestinoTabela { get; set; }
        public int utilizarTabelaAfretamento { get; set; }
        public Decimal? valorFreteFreteiro { get; set; }
        public Decimal? valorPedagioFreteiro { get; set; }
        public DateTime? dtExportacaoCliente { get; set; }
        /// <summary>
        /// m3 is stored as given and is not derived from pesoCubado or any other field.
        /// </summary>
        public Decimal? m3 { get; set; }
        public Decimal? valorContabil { get; set; }
        public int tipoPrazoEntrega { get; set; }
        public int devolucao { get; set; }
        public int? tipoFrete_id { get; set; }
        public string numeroPasta { get; set; }
        public string numeroDtadi { get; set; }
        public int? tipoCarga { get; set; }
        public int? estabelecimentoOrigem { get; set; }
        public int? estabelecimentoDestino { get; set; }
        public Decimal? percBaseCalculoIcms { get; set; }
        public int embutirIcmSPedagio { get; set; }
        public string cnpjCpfCodigoPagadorFrete { get; set; }
        public int alteradoImpostosManualmente { get; set; }
        public string naturezaMercadoria { get; set; }
        public string especieMercadoria { get; set; }
        public int tipoFreteInformadoManualmente { get; set; }
        public int cortesia { get; set; }
        public int alteradoSegurosManualmente { get; set; }
        public int? usuarioEmissor { get; set; }
        public int? grupoConhecimentoAereo { get; set; }
        public int? empresaConhecimentoAereo { get; set; }
        public int? filialConhecimentoAereo { get; set; }
        public int? unidadeConhecimentoAereo { get; set; }
        public string cnpjCpfCodigoEmissorConhecimentoAereo { get; set; }
        public int? diferenciadorNumeroConhecimentoAereo { get; set; }
        public int? serieConhecimentoAereo { get; set; }
        public int? numeroConhecimentoAereo { get; set; }
        public Decimal? percSeguroRctac { get; set; }
        public Decimal? valorSeguroRctac { get; set; }
        public DateTime? dtEntrega { get; set; }
        public int informarNaturezaMercadoria { get; set; }
        public int informarEspecieMercadoria { get; set; }
        public Decimal? quantidadeCalculoFrete { get; set; }
        public int utilizarQuantidadeCalculoFrete { get; set; }
        public int remetenteInscricaoEstadualDiferenciada { get; set; }
        public int destinatarioInscricaoEstadualDiferenciada { get; set; }
        public int consignatarioInscricaoEstadualDiferenciada { get; set; }
        public int redespachoInscricaoEstadualDiferenciada { get; set; }
        public int liberarImpressaoDocumentoDigitacaoNotaFiscal { get; set; }
        public int informadoRedespacho { get; set; }
        public int tipoInclusao { get; set; }
        public int complementarImposto { get; set; }
        public string observacaoLivroFiscal { get; set; }
        public int tipoCargaInformadoManualmente { get; set; }
        public int tipoNumeroDtadi { get; set; }
        public string despachante { get; set; }
        public int estufagem { get; set; }
        public int tamanhoContainer { get; set; }
        public int? filialConfiguracaoespeCificaImpressao { get; set; }
        public int? unidadeConfiguracaoespeCificaImpressao_id { get; set; }
        public Decimal? percBaseCalculoIcmsSubstituicaoTributaria { get; set; }
        public Decimal? valorBaseCalculoIcmsSubstituicaoTributaria { get; set; }
        public Decimal? percAliquotaIcmsSubstituicaoTributaria { get; set; }
        public Decimal? valorBaseCalculoIcmsCreditoPresumido { get; set; }
        public Decimal? percAliquotaIcmsCreditoPresumido { get; set; }
        public Decimal? valorIcmsCreditoPresumido { get; set; }
        public Decimal? valorIcmsSubstituicaoTributariaObservacaoIcms { get; set; }
        public string paisOrigemCalculoImposto { get; set; }
        public string ufOrigemCalculoImposto { get; set; }
        public string cidadeOrigemCalculoImposto_id { get; set; }
        public int alteradoOrigemCalculoImpostoManualmente { get; set; }
        public string paisDestinoCalculoImposto { get; set; }
        public string ufDestinoCalculoImposto { get; set; }
        public string cidadeDestinoCalculoImposto_id { get; set; }
        public int alteradoDestinoCalculoImpostoManualmente { get; set; }
        public int pagadorFreteEmissao { get; set; }
        public int refaturado { get; set; }
        public int alterarComissoesManualmente { get; set; }
        public int mercadoriaDeStinadaExportacao { get; set; }
        public int mercadoriaDeStinadaExportacaoInformadoManualmente { get; set; }
        public int? usuarioMarkRateio { get; set; }
        public string rota_id { get; set; }
        public Decimal? pesoLiquido { get; set; }
        public int utilizarPesoLiquido { get; set; }
        public int ajustarValorFrete { get; set; }
        public Decimal? valorBaseCalculoPisRetido { get; set; }
        public Decimal? percAliquotaPisRetido { get; set; }
        public Decimal? valorPisRetido { get; set; }
        public Decimal? valorBaseCalculoCofinsRetido { get; set; }
        public Decimal? percAliquotaCofinsRetido { get; set; }
        public Decimal? valorCofinsRetido { get; set; }
        public Decimal? valorBaseCalculoCsllRetido { get; set; }
        public Decimal? percAliquotaCsllRetido { get; set; }
        public Decimal? valorCsllRetido { get; set; }
        public Decimal? valorBaseCalculoIrRetido { get; set; }
        public Decimal? percAliquotaIrRetido { get; set; }
        public Decimal? valorIrRetido { get; set; }
        public Decimal? valorTotalMercadoriaCalculoFrete { get; set; }
        public int utilizarValorMercadoriaCalculoFrete { get; set; }
        public int comboio { get; set; }
        public int containerVazio { get; set; }
        public int? tipoContainer_id { get; set; }
        public string containers { get; set; }
        public int? quantidadePallets { get; set; }
        public int? usuarioMarkProtocolo { get; set; }
        public int emissaoEletronica { get; set; }
        public string ufEmissorCte { get; set; }
        /// <summary>
        /// These Int64? fields accept values beyond int's limit of 2,147,483,647. Copying one into
        /// an int property needs an explicit cast, which wraps silently on overflow in an unchecked
        /// context.
        /// </summary>
        public Int64? numeroLoteCte_id { get; set; }
        public int? ambienteEmissaoCte { get; set; }
        public int? contingenciaCte { get; set; }
        public int situacaoCte { get; set; }
        public Int64? numeroProtocoloCte { get; set; }
        public int? dacteImpressa { get; set; }
        public Int64? numeroProtocoloCancelamentoCte { get; set; }
        public int? empresalocadoVeiculo { get; set; }
        public int? filialLocadoVeiculo { get; set; }
        public int? unidadeLocadoVeiculo { get; set; }
        public int tipo_id { get; set; }
        public int tipoServico { get; set; }
        public int clienteRetiraDestino { get; set; }
        public int icmsDiferido { get; set; }
        public int seguroFrete { get; set; }
        public Decimal? percSeguroFrete { get; set; }
        public string atividadeVeiculo { get; set; }
        public int lotacaoEmissaoEletronica { get; set; }
        public int? codigoProjetoApisul { get; set; }
        public int limiteCreditoBloqueado { get; set; }
        /// <summary>
        /// Four formula values, a to d, each pair by letter with an embutirIcmsValorFreteFormula
        /// flag below. The pairing exists only in the names; nothing here ties a value to its flag.
        /// </summary>
        public Decimal? valorFreteFormulaa { get; set; }
        public Decimal? valorFreteFormulab { get; set; }
        public Decimal? valorFreteFormulac { get; set; }
        public Decimal? valorFreteFormulad { get; set; }
        public int embutirIcmsValorFreteFormulaa { get; set; }
        public int embutirIcmsValorFreteFormulab { get; set; }
        public int embutirIcmsValorFreteFormulac { get; set; }
        public int embutirIcmsValorFreteFormulad { get; set; }
        public int utilizarNsu { get; set; }
        public string expedidor { get; set; }
        public string recebedor { get; set; }
        public string cnpjCpfCodigoTomadorServico { get; set; }
        public int? tomadorServico { get; set; }
        public int? expedidorInscricaoEstadualDiferenciada { get; set; }
        public int? recebedorInscricaoEstadualDiferenciada { get; set; }
        public string bairroOrigemTabela { get; set; }
        public string bairroDestinoTabela { get; set; }
        public string bairroColeta { get; set; }
        public string bairroEntrega { get; set; }
        public Decimal? valorFreteOrigem { get; set; }
        public Decimal? valorTotalMercadoriaEfeitoSeguro { get; set; }
        public string paisDeSemBaracoAduaneiro { get; set; }
        public string ufDeSemBaracoAduaneiro { get; set; }
        public string cidadedeSemBaracoAduaneiro_id { get; set; }
        public DateTime? dtInicioDescarga { get; set; }
        public string cnpjCpfCodigoNotaFiscalEntradaAnulacao { get; set; }
        public DateTime? dtEmissaoNotaFiscalEntradaAnulacao { get; set; }
        public int? serieNotaFiscalEntradaAnulacao { get; set; }
        public int? numeroNotaFiscalEntradaAnulacao { get; set; }
        /// <summary>
        /// The minimum and maximum are independent properties, and nothing checks that
        /// temperaturaMinima is at most temperaturaMaxima, so a reversed range can be stored.
        /// </summary>
        public Decimal? temperaturaMinima { get; set; }
        public Decimal? temperaturaMaxima { get; set; }
        public Decimal? valorBasePis { get; set; }
        public Decimal? percAliquotaPis { get; set; }
        public Decimal? valorPis { get; set; }
        public Decimal? valorBaseCofins { get; set; }
        public Decimal? percAliquotaCofins { get; set; }
        public Decimal? valorCofins { get; set; }
        /// <summary>
        /// Coordinates use Decimal? rather than double and keep exactly the digits assigned; no
        /// range, such as -90 to 90 for latitude, is checked here.
        /// </summary>
        public Decimal? latitudeColeta { get; set; }
        public Decimal? longitudeColeta { get; set; }
        public Decimal? latitudeEntrega { get; set; }
        public Decimal? longitudeEntrega { get; set; }
        public int quantidadeEtiquetasIdentificacaoVolume { get; set; }
        public string situacaoTributariaPis { get; set; }
        public string situacaoTributariaCofins { get; set; }
        public int? reduzidoCreditoVenda_id { get; set; }
        public int? modalidadeContingencia { get; set; }
        public int? sequenciaContingencia_id { get; set; }
        public int? usuarioMarkRoteiroCarregamento { get; set; }
        public string dadosAdicionaisCte { get; set; }
        public int? usuarioLoteCte_id { get; set; }
        public int? responsavelSeguro { get; set; }
        public string situacaoTributariaIcms { get; set; }
        public Decimal? valorBaseCalculoAproveitamentoCreditoIcms { get; set; }
        public Decimal? percAliquotaAproveitamentoCreditoIcms { get; set; }
        public Decimal? valorAproveitamentoCreditoIcms { get; set; }
        public int? opcaoFiscalEmitente { get; set; }
        public Decimal? pesobalanca { get; set; }
        public Decimal? valorBaseCalculoIcmsUfterMinoPrestacao { get; set; }
        public Decimal? percAliquotaIcmsInternaUfterMinoPrestacao { get; set; }
        public Decimal? valorIcmsUfInternaterMinoPrestacao { get; set; }
        public Decimal? valorIcmspartilha { get; set; }
        public Decimal? percpartilhaIcmsUfterMinoPrestacao { get; set; }
        public Decimal? valorIcmsUfterMinoPrestacao { get; set; }
        public Decimal? valorIcmsUfInicioPrestacao { get; set; }
        public Decimal? percAliquotaIcmsFundoCombatepobrezaUfterMinoPrestacao { get; set; }
        public Decimal? valorIcmsFundoCombatepobrezaUfterMinoPrestacao { get; set; }
        public int dacteImpressaAutomatica { get; set; }
        public int? usuarioMarkRedespachoContratado { get; set; }
        public Decimal? valorContribuicaoPrevIdenciaria { get; set; }
        public Decimal? percAliquotaContribuicaoPrevIdenciaria { get; set; }
        public Decimal? valorBaseContribuicaoPrevIdenciaria { get; set; }
        public int? usuarioMarkPortal { get; set; }
        public int definIrImpostos { get; set; }
        public Int64? fileInterCompany { get; set; }
        public Decimal? percReducaoBaseCalculoIcmsOutraUf { get; set; }
        public Decimal? valorBaseCalculooIcmsutraUf { get; set; }
        public Decimal? percAliquotaIcmsOutraUf { get; set; }
        public Decimal? valorIcmsOutraUf { get; set; }
        public int negociavel { get; set; }
        public string numeroagrupadorDocumentoAutomatico { get; set; }
        public int? usuarioMarkgnre { get; set; }
        public Int64? tiponegocio_id { get; set; }
        public Decimal? percBaseCalculoIcmsSubstituicaoTributariarepetIdasPreStAcoes { get; set; }
        public Decimal? valorBaseCalculoIcmsSubstituicaoTributariarepetIdasPreStAcoes { get; set; }
        public Decimal? percAliquotaIcmsSubstituicaoTributariarepetIdasPreStAcoes { get; set; }
        public Decimal? valorIcmsSubstituicaoTributariarepetIdasPreStAcoes { get; set; }
        public int? usuarioMarkProgramacaoEmbarque { get; set; }
        /// <summary>
        /// Writes each of the seven inherited key parts as a lowercase label, a space, the value
        /// and a space. With Grupo 1, Empresa 2, Filial 3, Unidade 4, DiferenciadorNumeroSequencia
        /// 0, Serie 5 and NumeroSequencia 120, it returns "grupo 1 empresa 2 filial 3 unidade 4
        /// diferenciadornumero 0 serie 5 numero 120 ", trailing space included.
        /// </summary>
        public string keyToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("grupo {0} ", Grupo);
            builder.AppendFormat("empresa {0} ", Empresa);
            builder.AppendFormat("filial {0} ", Filial);
            builder.AppendFormat("unidade {0} ", Unidade);
            // The labels drop the Sequencia suffix here and on numero below, so the text does not
            // match the property names. Conhecimento_notafiscal writes the same seven label words
            // in the same order.
            builder.AppendFormat("diferenciadornumero {0} ", DiferenciadorNumeroSequencia);
            builder.AppendFormat("serie {0} ", Serie);
            builder.AppendFormat("numero {0} ", NumeroSequencia);
            // The last AppendFormat leaves a trailing space, which any comparison or split of this
            // text has to allow for.
            return builder.ToString();
        }
        /// <summary>
        /// Returns the same seven parts as keyToString, in the same order, in a new array on each
        /// call. Index 0 is Grupo and index 6 is NumeroSequencia, so code that reads the array by
        /// position depends on this order.
        /// </summary>
        public object[] key()
        {
            // The length is fixed at 7. Adding a key part means growing this array and adding the
            // matching line to keyToString so the two stay aligned.
            object[] objArray = new object[7];
            // SetValue(value, index) stores into the object array and boxes value types, which is
            // the same as objArray[0] = Grupo.
            objArray.SetValue(Grupo, 0);
            objArray.SetValue(Empresa, 1);
            objArray.SetValue(Filial, 2);
            objArray.SetValue(Unidade, 3);
            objArray.SetValue(DiferenciadorNumeroSequencia, 4);
            objArray.SetValue(Serie, 5);
            objArray.SetValue(NumeroSequencia, 6);
            return objArray;
        }
        /// <summary>
        /// Declared after the key methods and used by neither, so two records that differ only here
        /// give equal key() contents and identical keyToString() text.
        /// </summary>
        public int ixlaNor { get; set; }
	}
}
