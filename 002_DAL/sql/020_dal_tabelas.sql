-- Tables the DAL maps (002_DAL/src/Mapping) or reads through its repositories, in the names the
-- mappings give or, for entities without a mapping, the Context conventions: table = class name,
-- column = property name, in lower case (a trailing "_id" dropped), schema from the namespace.
-- The service registry tables (manutencao.gerenciamentoservico*) are in 010_manutencao_servico.sql.

-- public
create table public.administradorapeftipofavorecido (
    codigo int,
    tipofavorecido text,
    codigointerno int not null,
    primary key (codigo, tipofavorecido)
);

create table public.exportacaodocumentohorarioparametro (
    id bigint,
    idexportacaodocumentohorario bigint not null,
    primary key (id)
);

create table public.filial_integracaopneu (
    id int,
    idintegpneucfg int not null,
    grupo int not null,
    empresa int not null,
    filial int not null,
    codigoexterno text not null,
    dtinc timestamp not null,
    dtalt timestamp,
    primary key (id)
);

create table public.filialparametro (
    grupo int,
    empresa int,
    filial int,
    tipodocumento int,
    dtinc timestamp,
    dtalt timestamp,
    utilizarobservacao1 int,
    observacao1 text,
    observacao2 text,
    jogarobservacaopadraoautomatica int not null,
    codigoprodutowmscontainer text,
    observacaovalormercadoriaefeitoseguro text,
    considerarcreditosstapuracao int not null,
    considerardebitosstapuracao int not null,
    observacaoicms text,
    codigoprodutowmscrossdocking text,
    emitirmanifestacaodestinatario int,
    quantidadedocumentoslotemanifestacaodestinatario int,
    buscardocumentos int not null,
    considerarcreditosdfapuracao int not null,
    indicadorconsultanfe int not null,
    chavecomunicacaonfse text,
    manifestacaodestinatarioautomatico int not null,
    primary key (grupo, empresa, filial, tipodocumento)
);

create table public.fluxoprovisao (
    grupo int,
    empresa int,
    sequencia int,
    fluxogrupo int,
    fluxosubgrupo int,
    reduzido int,
    dt timestamp,
    dtinc timestamp,
    dtalt timestamp,
    descricao text,
    valordebito numeric,
    valorcredito numeric,
    ativoinativo int,
    filial int,
    unidade int,
    dtinativo timestamp,
    tipodocumentoorigemold int,
    grupodocumentoorigemold int,
    empresadocumentoorigemold int,
    filialdocumentoorigemold int,
    unidadedocumentoorigemold int,
    sequenciadocumentoorigemold int,
    cnpjcpfcodigo text,
    vinculo int,
    dtinicial timestamp,
    dtfinal timestamp,
    usuariomark int,
    dtbaixa timestamp,
    tipodocumentobaixa int,
    grupodocumentobaixa int,
    empresadocumentobaixa int,
    filialdocumentobaixa int,
    unidadedocumentobaixa int,
    cnpjcpfcodigodocumentobaixa text,
    dtemissaodocumentobaixa timestamp,
    seriedocumentobaixa int,
    numerodocumentobaixa int,
    situacao int,
    primary key (grupo, empresa, sequencia)
);

create table public.grupo (
    codigo int,
    nome text,
    ativoinativo int,
    dtinc timestamp,
    dtalt timestamp,
    formatacaocodigoestruturalplanoconta text,
    gerarreduzidoplanoconta int,
    formatacaocodigoestruturalcentrocusto text,
    gerarcodigocentrocusto int,
    dtinativo timestamp,
    instituicaoplanoreferencialpadrao int,
    primary key (codigo)
);

create table public.idioma (
    codigo int,
    dtinc timestamp,
    dtalt timestamp,
    ativoinativo int,
    descricao text,
    dtinativo timestamp,
    primary key (codigo)
);

create table public.integracaopneu (
    id int,
    descricao text not null,
    ativoinativo int not null,
    tokenintegrador text,
    idintegrador text,
    dtinc timestamp not null,
    dtalt timestamp,
    primary key (id)
);

create table public.integracaopneu_afericoes (
    id int,
    idintegpneucfg int not null,
    identificadorafericao text not null,
    dtafericao timestamp,
    codigoexternopneu text,
    numerofogo text,
    posicaopneu int,
    descricaoposicao text,
    codigoexternoveiculo text,
    placa text,
    codigoexternousuario text,
    nomeusuario text,
    pressaopneu numeric,
    calibragem numeric,
    sulco01 numeric,
    sulco02 numeric,
    sulco03 numeric,
    sulco04 numeric,
    dtinc timestamp not null,
    primary key (id)
);

create table public.integracaopneu_configuracao (
    id int,
    grupo int not null,
    empresa int not null,
    idintegracaopneu int not null,
    tiposervidorintegracao int not null,
    usuarioacesso text,
    senhaacesso text,
    tokengerado text,
    dtvalidadetokengerado timestamp,
    integrarautomaticamentefilial int not null,
    integrarautomaticamentepneu int not null,
    integrarautomaticamentemarcamodelopneu int not null,
    dtinc timestamp not null,
    dtalt timestamp,
    primary key (id)
);

create table public.integracaopneu_filial (
    id int,
    idintegpneucfg int not null,
    codigoexterno text not null,
    descricao text,
    dtinc timestamp not null,
    primary key (id)
);

create table public.integracaopneu_marcapneu (
    id int,
    idintegpneucfg int not null,
    codigoexterno text not null,
    descricao text,
    dtinc timestamp not null,
    primary key (id)
);

create table public.integracaopneu_modelopneu (
    id int,
    idintegpneucfg int not null,
    codigoexterno text not null,
    descricao text,
    codigoexternomarcapneu text,
    dtinc timestamp not null,
    primary key (id)
);

create table public.integracaopneu_motivodescartarpneu (
    id int,
    idintegpneucfg int not null,
    codigoexterno text not null,
    descricao text,
    dtinc timestamp not null,
    primary key (id)
);

create table public.integracaopneu_motivotrocapneu (
    id int,
    idintegpneucfg int not null,
    codigoexterno text not null,
    descricao text,
    dtinc timestamp not null,
    primary key (id)
);

create table public.integracaopneu_retornows (
    id int,
    idintegpneucfg int not null,
    operacao int not null,
    enviows text,
    retornows text,
    mensagemretornodetalhada text,
    complemento text,
    dtinc timestamp not null,
    primary key (id)
);

create table public.integracaopneu_tipoveiculo (
    id int,
    idintegpneucfg int not null,
    codigoexterno text not null,
    descricao text,
    tracao int,
    totalpneu int,
    dtinc timestamp not null,
    primary key (id)
);

create table public.integracaopneu_tipoveiculopneu (
    id int,
    idintegpneutpveic int not null,
    posicao int not null,
    descricao text not null,
    dtinc timestamp not null,
    primary key (id)
);

create table public.integracaopneu_urlwebservice (
    id int,
    idintegracaopneu int not null,
    urlproducao text,
    urlhomologacao text,
    dtinc timestamp not null,
    dtalt timestamp,
    primary key (id)
);

create table public.loteexportacaoedi (
    grupo int,
    empresa int,
    sequencia bigint,
    dtinc timestamp,
    dtalt timestamp,
    filial int not null,
    unidade int not null,
    usuarioinclusao int not null,
    cnpjcpfcodigo text,
    editipo int,
    nomearquivo text,
    tamanhoarquivo bigint not null,
    dtarquivo timestamp,
    diretoriodestino text,
    ediexportacao bigint not null,
    grupoediautomatico int,
    empresaediautomatico int,
    sequenciaediautomatico int,
    sequenciaediautomaticolog int,
    origem int not null,
    observacao text,
    tipogeracao int not null,
    tipoarquivo text,
    situacao int not null,
    versaoediexportacao text,
    primary key (grupo, empresa, sequencia)
);

create table public.loteexportacaoedi_parametro (
    grupo int,
    empresa int,
    sequencia bigint,
    sequenciaparametro int,
    nome text,
    descricao text,
    valor text,
    primary key (grupo, empresa, sequencia, sequenciaparametro)
);

create table public.loteexportacaoedi_registro (
    grupo int,
    empresa int,
    sequencia bigint,
    sequenciaregistro int,
    tipodocumento int,
    grupodocumento int,
    empresadocumento int,
    filialdocumento int,
    unidadedocumento int,
    cnpjcpfcodigoemissordocumento text,
    dtemissaodocumento timestamp,
    diferenciadornumerodocumento int,
    seriedocumento int,
    numerosequenciadocumento int,
    tipodocumento1 int,
    grupodocumento1 int,
    empresadocumento1 int,
    filialdocumento1 int,
    unidadedocumento1 int,
    cnpjcpfcodigoemissordocumento1 text,
    dtemissaodocumento1 timestamp,
    diferenciadornumerodocumento1 int,
    seriedocumento1 int,
    numerosequenciadocumento1 int,
    observacao text,
    tipodocumento2 int,
    grupodocumento2 int,
    empresadocumento2 int,
    filialdocumento2 int,
    unidadedocumento2 int,
    cnpjcpfcodigoemissordocumento2 text,
    dtemissaodocumento2 timestamp,
    diferenciadornumerodocumento2 int,
    seriedocumento2 int,
    numerosequenciadocumento2 int,
    tipodocumento3 int,
    grupodocumento3 int,
    empresadocumento3 int,
    filialdocumento3 int,
    unidadedocumento3 int,
    cnpjcpfcodigoemissordocumento3 text,
    dtemissaodocumento3 timestamp,
    diferenciadornumerodocumento3 int,
    seriedocumento3 int,
    numerosequenciadocumento3 int,
    codigoprodutodocumento int,
    valorreferencia numeric,
    filelogic text,
    aconinvoicenumber text,
    acondebtororcreditorcode text,
    cancelamentoenviado int not null,
    ediexportacao bigint,
    bancodocumento int,
    agenciadocumento text,
    contadocumento text,
    numerosequenciaitem int,
    numerosequenciaitemitem int,
    numerosequenciaitemitemitem int,
    numerosequenciaitemitemitemitem int,
    situacaoenvio text,
    cnpjcpfcodigopagador text,
    filelogic2 text,
    referenciabancaria text,
    grupocancelamento int,
    empresacancelamento int,
    sequenciacancelamento bigint,
    sequenciaregistrocancelamento int,
    valor numeric,
    dtvencimento timestamp,
    valor2 numeric,
    dtvencimento2 timestamp,
    cnpjcpfcodigopagador2 text,
    valor3 numeric,
    dtvencimento3 timestamp,
    cnpjcpfcodigopagador3 text,
    valor1 numeric,
    dtvencimento1 timestamp,
    cnpjcpfcodigopagador1 text,
    idtipointegracao int,
    primary key (grupo, empresa, sequencia, sequenciaregistro)
);

create table public.loteexportacaoedilog (
    grupo int,
    empresa int,
    sequencia bigint,
    sequencialog int,
    tipovalidacao int,
    descricao text,
    complemento text,
    primary key (grupo, empresa, sequencia, sequencialog)
);

create table public.manifesto (
    grupo int,
    empresa int,
    numero int,
    dtemissao timestamp not null,
    dtcancelamento timestamp,
    veiculo text,
    carreta1 text,
    carreta2 text,
    carreta3 text,
    motorista text,
    semaforo int not null,
    primary key (grupo, empresa, numero)
);

create table public.marcapneu (
    codigo text,
    descricao text,
    ativoinativo int not null,
    dtinativo timestamp,
    dtinc timestamp not null,
    dtalt timestamp,
    primary key (codigo)
);

create table public.marcapneu_integracaopneu (
    id int,
    idintegpneucfg int not null,
    codigomarcapneu text not null,
    codigoexterno text not null,
    dtinc timestamp not null,
    dtalt timestamp,
    primary key (id)
);

create table public.modelopneu (
    codigo text,
    fabricante text,
    marcapneu text,
    tipo int not null,
    ativoinativo int not null,
    dtinativo timestamp,
    dtinc timestamp not null,
    dtalt timestamp,
    primary key (codigo)
);

create table public.modelopneu_integracaopneu (
    id int,
    idintegpneucfg int not null,
    codigomodelopneu text not null,
    codigoexterno text not null,
    dtinc timestamp not null,
    dtalt timestamp,
    primary key (id)
);

create table public.pagamentoeletronicofrete (
    grupo int,
    empresa int,
    sequencia int,
    cnpjcpfcodigofavorecido text,
    cnpjcpfcodigofavorecidoadiantamento text,
    numerociot text,
    veiculo text,
    primary key (grupo, empresa, sequencia)
);

create table public.pagamentoeletronicofretecomposicao (
    id bigint,
    primary key (id)
);

create table public.planocontahabilitadocentrocusto (
    codigo int,
    primary key (codigo)
);

create table public.pneu (
    grupo int,
    empresa int,
    numerofogo text,
    filial int not null,
    modelopneu text,
    medidapneu text,
    veiculo text,
    numeroeixo int,
    posicao int,
    descricaoposicao text,
    dot text,
    dtinc timestamp not null,
    dtalt timestamp,
    primary key (grupo, empresa, numerofogo)
);

create table public.pneu_integracaopneu (
    id int,
    idintegpneucfg int not null,
    grupo int not null,
    empresa int not null,
    numerofogo text not null,
    codigoexterno text not null,
    dtinc timestamp not null,
    dtalt timestamp,
    primary key (id)
);

create table public.pracapedagio (
    id bigint,
    ativoinativo int not null,
    dtinc timestamp not null,
    dtalt timestamp,
    dtinativo timestamp,
    primary key (id)
);

create table public.pracapedagiovalor (
    id bigint,
    idpracapedagio bigint not null,
    dtinc timestamp not null,
    dtalt timestamp,
    primary key (id)
);

create table public.predoccob (
    id bigint,
    primary key (id)
);

create table public.predoccobdocumento (
    id bigint,
    primary key (id)
);

create table public.predoccobfatura (
    id bigint,
    primary key (id)
);

create table public.prexmlnfedestinatario (
    id bigint,
    primary key (id)
);

create table public.prexmlnfeide (
    id bigint,
    primary key (id)
);

create table public.prexmlnfeinformacoesadicionais (
    id bigint,
    primary key (id)
);

create table public.prexmlnferemetente (
    id bigint,
    primary key (id)
);

create table public.prexmlnfetotal (
    id bigint,
    primary key (id)
);

create table public.prexmlnfetransportadora (
    id bigint,
    primary key (id)
);

create table public.prexmlnfeveiculo (
    id bigint,
    primary key (id)
);

create table public.produto (
    grupo int,
    empresa smallint,
    codigo text,
    codigocombustivelctf text,
    tipocombustivel smallint not null,
    primary key (grupo, empresa, codigo)
);

create table public.produtoagrupamento (
    grupo int,
    empresa smallint,
    produto text,
    grupoproduto int,
    subgrupo int,
    reduzido int,
    centrocusto int,
    basepara int,
    padrao smallint not null,
    primary key (grupo, empresa, produto, grupoproduto, subgrupo)
);

create table public.produtocliforfornecedor (
    grupo int,
    empresa smallint,
    cnpjcpfcodigo text,
    produtoorigem text,
    produto text,
    primary key (grupo, empresa, cnpjcpfcodigo, produtoorigem)
);

create table public.programacaoentrega (
    id bigint,
    primary key (id)
);

create table public.rastreadora (
    id int,
    primary key (id)
);

create table public.rastreadora_configuracao (
    id int,
    idrastreadora int not null,
    grupo int not null,
    empresa smallint not null,
    tiposervidorintegracao int not null,
    nomebancodados text,
    hostbancodados text,
    portabancodados int,
    usuario text,
    senha text,
    novasenha text,
    ativoexecucaoservico int not null,
    intervaloexecucao int,
    filapositronposicao text,
    filapositronmensagem text,
    macroapigeocodebuscarlocalizacao int not null,
    tipointervaloexecucao int not null,
    ambienteemissao int not null,
    separadorretornomensagemrastreadora text,
    integrareventosrastreadora int not null,
    integraronixspy int not null,
    idultimoregistrospy bigint,
    integrartelemetria int not null,
    idultimoregistrotelemetria bigint,
    tipointervaloexecucaotelemetria int not null,
    intervaloexecucaotelemetria int,
    integrarstatusentrega int not null,
    token text,
    idultimoregistroposicao bigint,
    idultimoregistromensagem bigint,
    dttokenexpira timestamp,
    importarodometro int not null,
    primary key (id)
);

create table public.rastreadora_conta (
    id bigint,
    idrastcfg int not null,
    grupo int not null,
    empresa int not null,
    idrastreadora int not null,
    codigoconta text not null,
    descricao text,
    codigointegracao text,
    tipocontadescricao text,
    tipocontacodigo text,
    dtinc timestamp not null,
    dtalt timestamp,
    primary key (id)
);

create table public.rastreadora_urlwebservice (
    id int,
    idrastreadora int not null,
    urlproducao text,
    urlhomologacao text,
    urlproducaoalternativa text,
    urlhomologacaoalternativa text,
    primary key (id)
);

create table public.rastreadora_veiculo (
    id bigint,
    idrastcfg int not null,
    idrastcta bigint,
    grupo int not null,
    empresa int not null,
    idrastreadora int not null,
    numeroantena text not null,
    descricao text,
    codigointegracao text,
    dtinc timestamp not null,
    dtalt timestamp,
    primary key (id)
);

create table public.tabelaxml (
    codigo int,
    primary key (codigo)
);

create table public.tabelaxmlcampo (
    codigo int,
    primary key (codigo)
);

create table public.tipoarquivodigital (
    codigo int,
    primary key (codigo)
);

create table public.tipocalculo (
    codigo int,
    primary key (codigo)
);

create table public.tipodocumento (
    codigo int,
    primary key (codigo)
);

create table public.tipoveiculo (
    codigo int,
    primary key (codigo)
);

create table public.tipoveiculo_integracaopneu (
    id int,
    idintegpneucfg int not null,
    codigotipoveiculo int not null,
    codigoexterno text not null,
    dtinc timestamp not null,
    dtalt timestamp,
    primary key (id)
);

create table public.tipoveiculocentrocusto (
    tipoveiculo int,
    empresalocado int,
    filiallocado int,
    centrocusto int,
    primary key (tipoveiculo, empresalocado, filiallocado)
);

create table public.trajeto (
    grupo int,
    empresa int,
    codigo int,
    ativoinativo int not null,
    dtinativo timestamp,
    centrocusto int,
    primary key (grupo, empresa, codigo)
);

create table public.unidade (
    grupo int,
    empresa int,
    filial int,
    codigo int,
    primary key (grupo, empresa, filial, codigo)
);

create table public.unidade_sslprotocols (
    codigo int,
    primary key (codigo)
);

create table public.unidadeparametro (
    grupo int,
    empresa int,
    filial int,
    unidade int,
    tipodocumento int,
    condicaopagamento int,
    diferenciadornumeropadrao int,
    primary key (grupo, empresa, filial, unidade, tipodocumento)
);

create table public.usuario (
    codigo int,
    primary key (codigo)
);

create table public.veiculo (
    placa text,
    filial int not null,
    tipoveiculo int not null,
    tipofrota int not null,
    ativoinativo int not null,
    codigorenavam text,
    numerofrota text,
    proprietario text,
    rebocador text,
    centrocusto int,
    empresalocado int,
    filiallocado int,
    unidadelocado int,
    marcacaorodadasistema numeric,
    primary key (placa)
);

create table public.veiculo_integracaopneu (
    id int,
    idintegpneucfg int not null,
    placa text not null,
    codigoexterno text not null,
    dtinc timestamp not null,
    dtalt timestamp,
    primary key (id)
);

create table public.veiculomotorista (
    grupo int,
    empresa int,
    veiculo text,
    cnpjcpfcodigo text,
    padrao int not null,
    primary key (grupo, empresa, veiculo, cnpjcpfcodigo)
);

create table public.xmldocumentoeletronico (
    grupo int,
    empresa int,
    filial int,
    sequencia int,
    dtinc timestamp not null,
    dtalt timestamp,
    tipoinclusao int not null,
    chaveacesso text,
    conteudoxml text,
    dtcancelamento timestamp,
    numeroprotocolocancelamento bigint,
    motivocancelamento text,
    cancelardocumentoidee int not null,
    tipodocumento int,
    unidade int,
    diferenciadornumerosequencia int,
    serie int,
    numerosequencia int,
    primary key (grupo, empresa, filial, sequencia)
);

create table public.xmlrecebido (
    id bigint,
    primary key (id)
);


-- arquivo
create table arquivo.armazenamentosincronizacao (
    id bigint,
    situacao int not null,
    mensagemretorno text,
    dtprocessamento timestamp,
    primary key (id)
);

create table arquivo.ediimportacao_horario_parametro (
    id bigint,
    idimportacaohorario int not null,
    nome text not null,
    valor text,
    tipoparametro int,
    primary key (id)
);

create table arquivo.ediimportacaohorario (
    id int,
    primary key (id)
);

create table arquivo.exportacaoarquivo (
    id bigint generated by default as identity,
    dtinc timestamp,
    dtalt timestamp,
    usuarioinclusao int,
    tipoinclusao int not null,
    dtenvio timestamp,
    tipodocumento int,
    grupo int,
    empresa int,
    filial int,
    unidade int,
    serie int,
    diferenciadornumero int,
    numerosequencia int,
    numerosequenciaitem int,
    cnpjcpfcodigo varchar(20),
    chaveacesso text,
    tipoenvio int,
    situacao int,
    descricao text,
    emaildestinatario text,
    emailretorno varchar(80),
    emailassunto text,
    emailconteudo text,
    emailtipo int,
    emailcopiaoculta text,
    emailcopia text,
    emailidmensagem text,
    emailretornoenvio text,
    emailenviaurlanexo int not null,
    diretorioexportacao text,
    ftpservidor text,
    ftpcaminhopasta text,
    ftpporta text,
    ftptipoconexao int,
    ftpusuario text,
    ftpsenha text,
    numerotentativaenvio int,
    envioarquivook int not null,
    obrigatorioanexoemail int not null,
    wsurlenvio text,
    wsusuario text,
    wssenha text,
    wsidarquivobinariocertificado bigint,
    wssenhacertificado text,
    wscodigoidentificadorcertificado text,
    wsresourseenvio text,
    wsmetodoenvio int,
    wstipoconteudo int,
    wstipoconteudoretorno int,
    idarquivobinarioretorno bigint,
    bloqueado int not null,
    dtemissao timestamp,
    emailfinalidadeenvio int not null,
    origem text,
    wstipoclient int not null,
    primary key (id)
);

create table arquivo.relatorio (
    id bigint,
    autor int not null,
    tipodocumento int not null,
    nomerelatorio text,
    descricao text,
    solicitante text,
    ediexportacao int not null,
    nomearquivo text,
    extensaoarquivo text,
    dtinc timestamp not null,
    dtalt timestamp,
    altura int,
    largura int,
    orientacao int,
    tipoarquivo int,
    tipopapelimpressora int,
    primary key (id)
);

create table arquivo.relatorioupload (
    id bigint,
    idrelatorio bigint not null,
    sequencia int not null,
    descricao text,
    conteudoarquivo bytea,
    dtinc timestamp not null,
    ativo int not null,
    codigousuario int not null,
    primary key (id)
);

create table arquivo.relatoriouploadparametro (
    id bigint,
    idrelatorioupload bigint not null,
    sequencia int not null,
    nomeparametro text,
    valorparametro text,
    tipoparametro int not null,
    prompttext text,
    valordefault text,
    opcoes text,
    primary key (id)
);

create table arquivo.servmotexportacaoarquivo (
    id bigint,
    dtinc timestamp not null,
    dtalt timestamp,
    usuarioinclusao int not null,
    tipoinclusao int not null,
    situacao int not null,
    descricao text,
    codigocadastrofilial text,
    codigocadastromotorista text,
    placaveiculo text,
    tipoarquivoenvio int,
    idequipamento text,
    jsonenvio text,
    dtenvio timestamp,
    codigostatusenvio int,
    descricaostatusenvio text,
    identificadordocumentoservmot text,
    numerotentativaenvio int,
    jsonretornoenvio text,
    dtrespostaenvio timestamp,
    jsonretornoimpressao text,
    dtrespostaimpressao timestamp,
    codigostatusrespostaimpressao int,
    descricaostatusrespostaimpressao text,
    idarquivobinario bigint,
    nomearquivo text,
    chaveacesso text,
    tipodocumento int,
    grupo int,
    empresa int,
    filial int,
    unidade int,
    serie int,
    diferenciadornumero int,
    cnpjcpfcodigoemissor text,
    dtemissao timestamp,
    numerosequencia bigint,
    numerosequenciaitem int,
    idarquivoservmot bigint not null,
    primary key (id)
);

create table arquivo.tipopapelimpressora (
    id int,
    dtinc timestamp not null,
    dtalt timestamp,
    usuarioinclusao int not null,
    nome text,
    altura int not null,
    largura int not null,
    customizado int not null,
    primary key (id)
);


-- integracao
create table integracao.cadastrointegracao (
    id bigint,
    ativoinativo int not null,
    dtinativo timestamp,
    primary key (id)
);

create table integracao.documentointegracao (
    id bigint,
    idcadastrointegracao bigint not null,
    situacao int not null,
    primary key (id)
);

create table integracao.documentointegracaocomposicao (
    id bigint,
    iddocumentointegracao bigint not null,
    primary key (id)
);

create table integracao.notafiscalbaixada (
    chaveacesso text,
    primary key (chaveacesso)
);

create table integracao.url (
    id bigint,
    url text,
    primary key (id)
);

create table integracao.xmlimportacaonfse (
    id bigint,
    primary key (id)
);

create table integracao.xmlintegracao (
    id bigint,
    primary key (id)
);


-- ixlanor
create table ixlanor.gerenciadoradocumentalveiculo (
    id bigint generated by default as identity,
    placa text not null,
    codigorenavam text not null,
    dtbase timestamp not null,
    metodo int not null,
    dtinc timestamp not null,
    primary key (id)
);

create table ixlanor.gerenciadoradocumentalveiculo_dpvat (
    id bigint generated by default as identity,
    idgerenciadoradocumentalveiculo bigint not null,
    dtbase timestamp not null,
    valor numeric,
    dtvencimento timestamp,
    dtinc timestamp not null,
    primary key (id)
);

create table ixlanor.gerenciadoradocumentalveiculo_ipva (
    id bigint generated by default as identity,
    idgerenciadoradocumentalveiculo bigint not null,
    dtbase timestamp not null,
    numerocota int,
    valorcota numeric,
    vencimentocota timestamp,
    valorcotaunica numeric,
    vencimentocotaunica timestamp,
    valorcotaunicasemdesconto numeric,
    vencimentocotaunicasemdesconto timestamp,
    dtinc timestamp not null,
    primary key (id)
);


-- manutencao
create table manutencao.integracaointechlog_coleta (
    id bigint,
    situacao int not null,
    mensagemretorno text,
    grupo int not null,
    empresa int not null,
    filial int not null,
    unidade int not null,
    diferenciadornumero int not null,
    serie int not null,
    numero int not null,
    jsonenvio text,
    jsonretorno text,
    dtinc timestamp not null,
    dtalt timestamp,
    primary key (id)
);

create table manutencao.integracaointechlog_motorista_cliente_fornecedor (
    id bigint,
    cnpjcpfcodigo text not null,
    vinculo int not null,
    acao int not null,
    situacao int not null,
    jsonenvio text,
    jsonretorno text,
    mensagemretorno text,
    dtinc timestamp not null,
    dtalt timestamp,
    qtdtentativatransmissao int,
    primary key (id)
);

create table manutencao.integracaointechlog_programacaoembarque (
    id bigint,
    grupo int not null,
    empresa int not null,
    diferenciadornumero int not null,
    numero int not null,
    situacao int not null,
    jsonenvio text,
    jsonretorno text,
    mensagemretorno text,
    dtinc timestamp not null,
    dtalt timestamp,
    qtdtentativatransmissao int,
    primary key (id)
);

create table manutencao.integracaointechlog_veiculo (
    id bigint,
    placaveiculo text not null,
    acao int not null,
    situacao int not null,
    jsonenvio text,
    jsonretorno text,
    mensagemretorno text,
    dtinc timestamp not null,
    dtalt timestamp,
    qtdtentativatransmissao int,
    primary key (id)
);

create table manutencao.produtodistribuicao (
    id int,
    nome text not null,
    tipolicenca int not null,
    ativo int not null,
    dtinc timestamp not null,
    primary key (id)
);

create table manutencao.produtodistribuicao_licenca (
    id int,
    idproddist int not null,
    grupo int,
    empresa int,
    filial int,
    situacao int not null,
    token text,
    validade timestamp,
    dtinc timestamp not null,
    dtalt timestamp,
    primary key (id)
);

create table manutencao.sac_solicitacaodownload (
    id bigint,
    situacao int not null,
    grupo int not null,
    empresa int not null,
    codigousuario int not null,
    dtexpira timestamp not null,
    dtinc timestamp not null,
    dtconcluido timestamp,
    conteudoarquivodownload bytea,
    primary key (id)
);

create table manutencao.sac_solicitacaodownloaddocumento (
    id bigint,
    idsolicitacao bigint not null,
    situacaoxml int not null,
    situacaoxmlcancelamento int not null,
    situacaopdf int not null,
    situacaofatura int not null,
    nomearquivoxml text,
    nomearquivoxmlcancelamento text,
    nomearquivopdfdocumento text,
    nomearquivopdffatura text,
    conteudoarquivoxml bytea,
    conteudoarquivoxmlcancelamento bytea,
    conteudoarquivopdfdocumento bytea,
    conteudoarquivopdffatura bytea,
    cnpjcpfcodigoemissor text,
    cnpjcpfcodigopagadorfrete text,
    dtinc timestamp not null,
    tipodocumento int not null,
    primary key (id)
);

-- Ids of the imported NFS-e XML (DAL.Repositorio.Integracao.XmlImportacaoNfse).
create sequence integracao.xmlimportacaonfse_seq;
