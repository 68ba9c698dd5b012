/*
 * Two flat data shapes for a registration API. The first is a wide record of a supplier or person:
 * identity, address, contacts, tax, personal, identity document and bank deposit fields. The
 * second is a small record with a number, a validity date, a description and expiry warning
 * settings. Dates and codes are carried as text, and only flags and a few counts and codes are
 * typed bool or int. Several classification fields start with fixed text defaults, so an object
 * built without setting them still carries a value.
 */
namespace Model.ApiDocumento.Cadastro
{
    public class JsonApiCadastroFornecedor
    {
        public string IncAltCon { get; set; }
        public string TipoCadastro { get; set; }
        public string NumeroCodigoCnpjCpf { get; set; }
        public string NumeroCadastroContribuinteEstrangeiro { get; set; }
        public string CnpjFilialCadastro { get; set; }
        public string CodigoUnidadeCadastro { get; set; }
        public string RazaoSocial { get; set; }
        public string NomeFantasia { get; set; }
        public string NumeroCEP { get; set; }
        public string Pais { get; set; }
        public string UF { get; set; }
        public string Cidade { get; set; }
        public string Bairro { get; set; }
        public string Endereco { get; set; }
        public string NumeroEndereco { get; set; }
        public string Complemento { get; set; }
        public string DDIFone { get; set; }
        public string DDDFone { get; set; }
        public string Fone { get; set; }
        public string DDIFax { get; set; }
        public string DDDfax { get; set; }
        public string Fax { get; set; }
        public string DDICelular { get; set; }
        public string DDDCelular { get; set; }
        public string Celular { get; set; }
        public string OperadoraCelular { get; set; }
        public string Email { get; set; }
        public string EmailIntegracaoDocumentoEletronico { get; set; }
        public string Homepage { get; set; }
        public string Observacao { get; set; }
        public string InscricaoEstadual { get; set; }
        public string Segmento { get; set; }
        /// <summary>
        /// Bool and int members start at false and zero, so an unset flag or count cannot be told
        /// apart from an explicit false or 0.
        /// </summary>
        public bool OptanteSimples { get; set; }
        public bool ExportaAcima50PorCento { get; set; }
        public string InscricaoMunicipal { get; set; }
        /// <summary>
        /// Dates such as this one are strings, and the class applies no format, so the text stays
        /// exactly as the caller wrote it.
        /// </summary>
        public string DataNascimento { get; set; }
        public string Sexo { get; set; }
        public string EstadoCivil { get; set; }
        public string NomePai { get; set; }
        public string NomeMae { get; set; }
        public int QuantidadeDependentes { get; set; }
        public string NumeroPIS { get; set; }
        public string InscricaoINSS { get; set; }
        public string InscricaoSuframa { get; set; }
        public string Identidade { get; set; }
        public string DataExpedicaoIdentidade { get; set; }
        public string OrgaoExpedicaoIdentidade { get; set; }
        public string PaisExpedicaoIdentidade { get; set; }
        public string UFExpedicaoIdentidade { get; set; }
        public string CidadeExpedicaoIdentidade { get; set; }
        public string PaisNaturalidade { get; set; }
        public string UFNaturalidade { get; set; }
        public string CidadeNaturalidade { get; set; }
        /// <summary>
        /// The bank code is an int while agency and account are strings, so leading zeros can
        /// survive only in the latter two.
        /// </summary>
        public int BancoDeposito { get; set; }
        public string AgenciaDeposito { get; set; }
        public string ContaDeposito { get; set; }
        public int TipoContaBancaria { get; set; }
        public string CnpjCpfCodigoFavorecido { get; set; }
        public string CnpjFilialAlocado { get; set; }
        public string CodigoUnidadeAlocado { get; set; }
        public string CnpjCpfCodigoHolding { get; set; }
        public string NumeroRNTRC { get; set; }
        /// <summary>
        /// From here on, classification fields get text defaults at construction. For example, a
        /// new object has Classificacao "N" and ClassificacaoICMS "NC" until a caller overwrites
        /// them.
        /// </summary>
        public string Classificacao { get; set; } = "N";
        public string ClassificacaoICMS { get; set; } = "NC";
        public string IndicadorNaturezaRetencao { get; set; } = "OAFF";
        public string IndicadorInscricaoEstadual { get; set; } = "C";
        public string Escolaridade { get; set; } = "NI";
        public string classificacaoiso { get; set; } = "SC";
        /// <summary>
        /// Both flags start false. Among the last members, only QualificacaoISO carries a text
        /// default.
        /// </summary>
        public bool TacEquiparado { get; set; }
        public bool IgnoraGeracaoPEF { get; set; }
        public string DataValidadeQualificacaoISO { get; set; }
        /// <summary>
        /// Starts as "NN" while DataValidadeQualificacaoISO stays null, so a new object has a
        /// qualification code but no date.
        /// </summary>
        public string QualificacaoISO { get; set; } = "NN";
    }

    /// <summary>
    /// Separate record with a number, a validity date as text, a description, an expiry action and
    /// two day counts. It is not nested in the supplier record, whose NumeroRNTRC is a plain
    /// string.
    /// </summary>
    public class RNTRC
    {
        public string numero { get; set; }
        public string DataValidade { get; set; }
        public string Descricao { get; set; }
        public string AcaoVencimento { get; set; }
        /// <summary>
        /// Both day counts start at zero, and the class does not check them against each other.
        /// </summary>
        public int DiasParaValidar { get; set; }
        public int DiasParaAvisar { get; set; }
    }
}
