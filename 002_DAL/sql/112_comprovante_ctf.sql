-- Issue 12: proof-of-delivery images (comprovante) and fuel-card/toll pre-invoices (CTF).

-- Waybills: the columns of Model.Conhecimento.
create table if not exists public.conhecimento (
    tipodocumento int,
    grupo int not null,
    empresa int not null,
    filial int not null,
    unidade int not null,
    diferenciadornumerosequencia int not null,
    serie int not null,
    numerosequencia int not null,
    dtinc timestamp,
    dtalt timestamp,
    dtprevisaoentrega timestamp,
    dtcancelamento timestamp,
    dtexecucao timestamp,
    codigousuario int,
    semaforo int,
    veiculo text,
    cnpjcpfcodigoveiculo text,
    motorista text,
    naturezaoperacao int,
    pagadorfrete int,
    remetente text,
    destinatario text,
    consignatario text,
    redespacho text,
    paiscoleta text,
    ufcoleta text,
    cidadecoleta text,
    paisentrega text,
    ufentrega text,
    cidadeentrega text,
    valortotalprestacao numeric,
    faturado int,
    filialdestino int,
    unidadedestino int,
    numerocontroleformulario int,
    carreta1 text,
    carreta2 text,
    carreta3 text,
    utilizartabela int,
    tipoconfiguracaotabela int,
    complementotipotabela text,
    modelotabela int,
    filialtabela int,
    unidadetabela int,
    codigotabela int,
    versaotabela int,
    sequenciatabela int,
    paisorigemtabela text,
    uforigemtabela text,
    cidadeorigemtabela text,
    regiaoorigemtabela text,
    paisdestinotabela text,
    ufdestinotabela text,
    cidadedestinotabela text,
    regiaodestinotabela text,
    condicaoespecialtabela text,
    tarifatabela int,
    calcularpesoquantidade int,
    quantidade numeric,
    pesobruto numeric,
    pesoimpureza numeric,
    peso numeric,
    pesocubado numeric,
    valortotalmercadoria numeric,
    valortaxadespacho numeric,
    valortaxaseccat numeric,
    valortaxaademe numeric,
    valortaxagris numeric,
    valortaxaseguro numeric,
    valortaxaentrega numeric,
    valortaxadescarga numeric,
    valortaxareembolso numeric,
    valortaxapedagio numeric,
    valortotaltaxas numeric,
    valorfretepeso numeric,
    tarifapercvalorfrete numeric,
    valorfretemercadoria numeric,
    valordesconto numeric,
    valorliquido numeric,
    segurorcfdc int,
    percsegurorcfdc numeric,
    valorsegurorcfdc numeric,
    percsegurorctrc numeric,
    valorsegurorctrc numeric,
    valortotalseguro numeric,
    valormercadoriasegurocomplementar numeric,
    valorbasecalculoicms numeric,
    percaliquotaicms numeric,
    valoricms numeric,
    valoricmssubstituicaotributaria numeric,
    valoricmsisento numeric,
    valoricmsoutros numeric,
    complementar int,
    valorbasecalculoiss numeric,
    percaliquotaiss numeric,
    valoriss numeric,
    cargaexpressa int,
    prazopadraoentrega int,
    adicionalentrega int,
    reentrega int,
    filialctrcorigem int,
    unidadectrcorigem int,
    diferenciadornumeroctrcorigem int,
    seriectrcorigem int,
    numeroctrcorigem int,
    observacaopadrao text,
    observacaoicms text,
    observacaodigitada text,
    condicaopagamento int,
    alterarparcelasmanualmente int,
    lotacao int,
    valoradicionalcargaexpressa numeric,
    valorpedagiodestacado numeric,
    quantidadeentregas numeric,
    valoradicionaladvalorem numeric,
    tipoicms int,
    classificacaoicms int,
    perctaxaadministracao numeric,
    valortaxaadministracao numeric,
    pedagiocompoebasecalculo int,
    digitaritensnotafiscal int not null default 0,
    alterarcontabilizacaomanualmente int not null default 0,
    usuariomarkmanifesto int,
    freteredespacho int not null default 0,
    utilizarpesobruto int not null default 0,
    quantidadeetiquetas int,
    faturaremissao int not null default 0,
    bancocedente int,
    agenciacedente text,
    contacedente text,
    codigocedente text,
    modalidadecobranca text,
    filialcarteira int,
    unidadecarteira int,
    dtagendamentoentrega timestamp,
    icmsfrete int not null default 0,
    quantidadereferenciacalculo numeric,
    parametroorigemtabela int,
    filialorigemtabela int,
    unidadeorigemtabela int,
    parametrodestinotabela int,
    filialdestinotabela int,
    unidadedestinotabela int,
    utilizartabelaafretamento int not null default 0,
    valorfretefreteiro numeric,
    valorpedagiofreteiro numeric,
    dtexportacaocliente timestamp,
    m3 numeric,
    valorcontabil numeric,
    tipoprazoentrega int not null default 0,
    devolucao int not null default 0,
    tipofrete int,
    numeropasta text,
    numerodtadi text,
    tipocarga int,
    estabelecimentoorigem int,
    estabelecimentodestino int,
    percbasecalculoicms numeric,
    embutiricmspedagio int not null default 0,
    cnpjcpfcodigopagadorfrete text,
    alteradoimpostosmanualmente int not null default 0,
    naturezamercadoria text,
    especiemercadoria text,
    tipofreteinformadomanualmente int not null default 0,
    cortesia int not null default 0,
    alteradosegurosmanualmente int not null default 0,
    usuarioemissor int,
    grupoconhecimentoaereo int,
    empresaconhecimentoaereo int,
    filialconhecimentoaereo int,
    unidadeconhecimentoaereo int,
    cnpjcpfcodigoemissorconhecimentoaereo text,
    diferenciadornumeroconhecimentoaereo int,
    serieconhecimentoaereo int,
    numeroconhecimentoaereo int,
    percsegurorctac numeric,
    valorsegurorctac numeric,
    dtentrega timestamp,
    informarnaturezamercadoria int not null default 0,
    informarespeciemercadoria int not null default 0,
    quantidadecalculofrete numeric,
    utilizarquantidadecalculofrete int not null default 0,
    remetenteinscricaoestadualdiferenciada int not null default 0,
    destinatarioinscricaoestadualdiferenciada int not null default 0,
    consignatarioinscricaoestadualdiferenciada int not null default 0,
    redespachoinscricaoestadualdiferenciada int not null default 0,
    liberarimpressaodocumentodigitacaonotafiscal int not null default 0,
    informadoredespacho int not null default 0,
    tipoinclusao int not null default 0,
    complementarimposto int not null default 0,
    observacaolivrofiscal text,
    tipocargainformadomanualmente int not null default 0,
    tiponumerodtadi int not null default 0,
    despachante text,
    estufagem int not null default 0,
    tamanhocontainer int not null default 0,
    filialconfiguracaoespecificaimpressao int,
    unidadeconfiguracaoespecificaimpressao int,
    percbasecalculoicmssubstituicaotributaria numeric,
    valorbasecalculoicmssubstituicaotributaria numeric,
    percaliquotaicmssubstituicaotributaria numeric,
    valorbasecalculoicmscreditopresumido numeric,
    percaliquotaicmscreditopresumido numeric,
    valoricmscreditopresumido numeric,
    valoricmssubstituicaotributariaobservacaoicms numeric,
    paisorigemcalculoimposto text,
    uforigemcalculoimposto text,
    cidadeorigemcalculoimposto text,
    alteradoorigemcalculoimpostomanualmente int not null default 0,
    paisdestinocalculoimposto text,
    ufdestinocalculoimposto text,
    cidadedestinocalculoimposto text,
    alteradodestinocalculoimpostomanualmente int not null default 0,
    pagadorfreteemissao int not null default 0,
    refaturado int not null default 0,
    alterarcomissoesmanualmente int not null default 0,
    mercadoriadestinadaexportacao int not null default 0,
    mercadoriadestinadaexportacaoinformadomanualmente int not null default 0,
    usuariomarkrateio int,
    rota text,
    pesoliquido numeric,
    utilizarpesoliquido int not null default 0,
    ajustarvalorfrete int not null default 0,
    valorbasecalculopisretido numeric,
    percaliquotapisretido numeric,
    valorpisretido numeric,
    valorbasecalculocofinsretido numeric,
    percaliquotacofinsretido numeric,
    valorcofinsretido numeric,
    valorbasecalculocsllretido numeric,
    percaliquotacsllretido numeric,
    valorcsllretido numeric,
    valorbasecalculoirretido numeric,
    percaliquotairretido numeric,
    valorirretido numeric,
    valortotalmercadoriacalculofrete numeric,
    utilizarvalormercadoriacalculofrete int not null default 0,
    comboio int not null default 0,
    containervazio int not null default 0,
    tipocontainer int,
    containers text,
    quantidadepallets int,
    usuariomarkprotocolo int,
    emissaoeletronica int not null default 0,
    ufemissorcte text,
    numerolotecte bigint,
    ambienteemissaocte int,
    contingenciacte int,
    situacaocte int not null default 0,
    numeroprotocolocte bigint,
    dacteimpressa int,
    numeroprotocolocancelamentocte bigint,
    empresalocadoveiculo int,
    filiallocadoveiculo int,
    unidadelocadoveiculo int,
    tipo int not null default 0,
    tiposervico int not null default 0,
    clienteretiradestino int not null default 0,
    icmsdiferido int not null default 0,
    segurofrete int not null default 0,
    percsegurofrete numeric,
    atividadeveiculo text,
    lotacaoemissaoeletronica int not null default 0,
    codigoprojetoapisul int,
    limitecreditobloqueado int not null default 0,
    valorfreteformulaa numeric,
    valorfreteformulab numeric,
    valorfreteformulac numeric,
    valorfreteformulad numeric,
    embutiricmsvalorfreteformulaa int not null default 0,
    embutiricmsvalorfreteformulab int not null default 0,
    embutiricmsvalorfreteformulac int not null default 0,
    embutiricmsvalorfreteformulad int not null default 0,
    utilizarnsu int not null default 0,
    expedidor text,
    recebedor text,
    cnpjcpfcodigotomadorservico text,
    tomadorservico int,
    expedidorinscricaoestadualdiferenciada int,
    recebedorinscricaoestadualdiferenciada int,
    bairroorigemtabela text,
    bairrodestinotabela text,
    bairrocoleta text,
    bairroentrega text,
    valorfreteorigem numeric,
    valortotalmercadoriaefeitoseguro numeric,
    paisdesembaracoaduaneiro text,
    ufdesembaracoaduaneiro text,
    cidadedesembaracoaduaneiro text,
    dtiniciodescarga timestamp,
    cnpjcpfcodigonotafiscalentradaanulacao text,
    dtemissaonotafiscalentradaanulacao timestamp,
    serienotafiscalentradaanulacao int,
    numeronotafiscalentradaanulacao int,
    temperaturaminima numeric,
    temperaturamaxima numeric,
    valorbasepis numeric,
    percaliquotapis numeric,
    valorpis numeric,
    valorbasecofins numeric,
    percaliquotacofins numeric,
    valorcofins numeric,
    latitudecoleta numeric,
    longitudecoleta numeric,
    latitudeentrega numeric,
    longitudeentrega numeric,
    quantidadeetiquetasidentificacaovolume int not null default 0,
    situacaotributariapis text,
    situacaotributariacofins text,
    reduzidocreditovenda int,
    modalidadecontingencia int,
    sequenciacontingencia int,
    usuariomarkroteirocarregamento int,
    dadosadicionaiscte text,
    usuariolotecte int,
    responsavelseguro int,
    situacaotributariaicms text,
    valorbasecalculoaproveitamentocreditoicms numeric,
    percaliquotaaproveitamentocreditoicms numeric,
    valoraproveitamentocreditoicms numeric,
    opcaofiscalemitente int,
    pesobalanca numeric,
    valorbasecalculoicmsufterminoprestacao numeric,
    percaliquotaicmsinternaufterminoprestacao numeric,
    valoricmsufinternaterminoprestacao numeric,
    valoricmspartilha numeric,
    percpartilhaicmsufterminoprestacao numeric,
    valoricmsufterminoprestacao numeric,
    valoricmsufinicioprestacao numeric,
    percaliquotaicmsfundocombatepobrezaufterminoprestacao numeric,
    valoricmsfundocombatepobrezaufterminoprestacao numeric,
    dacteimpressaautomatica int not null default 0,
    usuariomarkredespachocontratado int,
    valorcontribuicaoprevidenciaria numeric,
    percaliquotacontribuicaoprevidenciaria numeric,
    valorbasecontribuicaoprevidenciaria numeric,
    usuariomarkportal int,
    definirimpostos int not null default 0,
    fileintercompany bigint,
    percreducaobasecalculoicmsoutrauf numeric,
    valorbasecalculooicmsutrauf numeric,
    percaliquotaicmsoutrauf numeric,
    valoricmsoutrauf numeric,
    negociavel int not null default 0,
    numeroagrupadordocumentoautomatico text,
    usuariomarkgnre int,
    tiponegocio bigint,
    percbasecalculoicmssubstituicaotributariarepetidasprestacoes numeric,
    valorbasecalculoicmssubstituicaotributariarepetidasprestacoes numeric,
    percaliquotaicmssubstituicaotributariarepetidasprestacoes numeric,
    valoricmssubstituicaotributariarepetidasprestacoes numeric,
    usuariomarkprogramacaoembarque int,
    ixlanor int not null default 0,
    primary key (grupo, empresa, filial, unidade, diferenciadornumerosequencia, serie, numerosequencia)
);

create table if not exists public.conhecimento_notafiscal (
    grupo int,
    empresa int,
    filial int,
    unidade int,
    diferenciadornumero int,
    serie int,
    numero int,
    sequencianotafiscal int,
    numeronotafiscal int not null,
    serienotafiscal text,
    modelo text,
    dtinc timestamp,
    dtalt timestamp,
    dtemissao timestamp,
    chaveacessonfe text,
    primary key (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, sequencianotafiscal)
);

alter table public.conhecimento_notafiscal
    add column if not exists dtcomprovantedigital timestamp,
    add column if not exists usuariocomprovantedigital int,
    add column if not exists observacaocomprovantedigital text;

-- Proof of delivery of the invoices of a document: operation 'A' stamps the date (p_dtcomprovante,
-- else now), any other clears it; p_sequencianotafiscal, p_numeronotafiscal and p_serienotafiscal
-- narrow the invoices when given. Returns the invoices it changed.
create or replace function ixlanor.fnc_documento_notafiscal_processar_comprovantedigital(p_operacao text, p_usuario int, p_tipodocumento int,
    p_grupo int, p_empresa int, p_filial int, p_unidade int, p_diferenciadornumero int, p_serie int, p_numero int,
    p_sequencianotafiscal int, p_numeronotafiscal int, p_serienotafiscal text, p_dtcomprovante timestamp, p_observacao text)
returns table (sequencianotafiscal int, numeronotafiscal int, dtcomprovantedigital timestamp) language sql as $$
    update public.conhecimento_notafiscal n
       set dtcomprovantedigital = case when p_operacao = 'A' then coalesce(p_dtcomprovante, localtimestamp) end,
           usuariocomprovantedigital = p_usuario,
           observacaocomprovantedigital = p_observacao
     where n.grupo = p_grupo and n.empresa = p_empresa and n.filial = p_filial and n.unidade = p_unidade
       and n.diferenciadornumero = p_diferenciadornumero and n.serie = p_serie and n.numero = p_numero
       and (p_sequencianotafiscal is null or n.sequencianotafiscal = p_sequencianotafiscal)
       and (p_numeronotafiscal is null or n.numeronotafiscal = p_numeronotafiscal)
       and (p_serienotafiscal is null or n.serienotafiscal = p_serienotafiscal)
    returning n.sequencianotafiscal, n.numeronotafiscal, n.dtcomprovantedigital;
$$;

-- Occurrences of documents (and of their invoices, numeronotafiscal).
create table if not exists public.ocorrencia (
    id bigint generated by default as identity primary key,
    tipodocumento int,
    grupo int,
    empresa int,
    filial int,
    unidade int,
    diferenciadornumero int,
    serie int,
    numero int,
    numeronotafiscal int,
    filialdigitado int,
    unidadedigitado int,
    sequencia int,
    cnpjcpfcodigo text,
    ocorrencia int not null,
    observacao text,
    motivo int,
    ocorrenciacliente int,
    observacaoocorrenciacliente int,
    observacaocliente text,
    dtocorrencia timestamp,
    dtagendamento timestamp,
    dtquitacao timestamp,
    filialreclamacao int,
    unidadereclamacao int,
    contato text,
    usuariodigitacao int,
    navio int,
    setor int,
    dtemissao timestamp,
    parametrosadicionais jsonb,
    tipoinclusao int,
    dtinc timestamp not null,
    dtalt timestamp
);

-- Records an occurrence; with p_atualizar 1 an occurrence of the same code for the same document
-- and invoice is updated instead of adding another.
create or replace function ixlanor.fnc_ocorrencia_inclui_automaticamente(p_grupo int, p_empresa int, p_filial int, p_unidade int,
    p_diferenciadornumero int, p_serie int, p_numero int, p_numeronotafiscal int, p_filialdigitado int, p_unidadedigitado int,
    p_sequencia int, p_tipodocumento int, p_cnpjcpfcodigo text, p_ocorrencia int, p_observacao text, p_motivo int,
    p_ocorrenciacliente int, p_observacaoocorrenciacliente int, p_observacaocliente text, p_dtocorrencia timestamp,
    p_dtagendamento timestamp, p_dtquitacao timestamp, p_filialreclamacao int, p_unidadereclamacao int, p_contato text,
    p_usuariodigitacao int, p_navio int, p_setor int, p_dtemissao timestamp, p_parametrosadicionais text, p_tipoinclusao int,
    p_atualizar int)
returns table (erro boolean, mensagem text) language plpgsql as $$
declare
    v_id bigint;
begin
    if p_ocorrencia is null then
        return query select true, 'Ocorrência não informada';
        return;
    end if;
    if p_atualizar = 1 then
        select o.id into v_id
          from public.ocorrencia o
         where o.tipodocumento is not distinct from p_tipodocumento and o.grupo is not distinct from p_grupo
           and o.empresa is not distinct from p_empresa and o.filial is not distinct from p_filial
           and o.unidade is not distinct from p_unidade and o.diferenciadornumero is not distinct from p_diferenciadornumero
           and o.serie is not distinct from p_serie and o.numero is not distinct from p_numero
           and o.numeronotafiscal is not distinct from p_numeronotafiscal and o.ocorrencia = p_ocorrencia
         order by o.id desc
         limit 1;
    end if;
    if v_id is not null then
        update public.ocorrencia
           set observacao = p_observacao, motivo = p_motivo, dtocorrencia = p_dtocorrencia, dtagendamento = p_dtagendamento,
               dtquitacao = p_dtquitacao, parametrosadicionais = p_parametrosadicionais::jsonb, dtalt = localtimestamp
         where id = v_id;
        return query select false, 'Ocorrência ' || v_id || ' atualizada';
        return;
    end if;
    insert into public.ocorrencia (tipodocumento, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, numeronotafiscal,
        filialdigitado, unidadedigitado, sequencia, cnpjcpfcodigo, ocorrencia, observacao, motivo, ocorrenciacliente,
        observacaoocorrenciacliente, observacaocliente, dtocorrencia, dtagendamento, dtquitacao, filialreclamacao, unidadereclamacao,
        contato, usuariodigitacao, navio, setor, dtemissao, parametrosadicionais, tipoinclusao, dtinc)
    values (p_tipodocumento, p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero, p_numeronotafiscal,
        p_filialdigitado, p_unidadedigitado, p_sequencia, p_cnpjcpfcodigo, p_ocorrencia, p_observacao, p_motivo, p_ocorrenciacliente,
        p_observacaoocorrenciacliente, p_observacaocliente, p_dtocorrencia, p_dtagendamento, p_dtquitacao, p_filialreclamacao,
        p_unidadereclamacao, p_contato, p_usuariodigitacao, p_navio, p_setor, p_dtemissao, p_parametrosadicionais::jsonb,
        p_tipoinclusao, localtimestamp)
    returning id into v_id;
    return query select false, 'Ocorrência ' || v_id || ' incluída';
end;
$$;

-- Registered persons and companies, and their settings per document type (tipocodigo 2: by
-- CNPJ/CPF).
create table if not exists public.cadastro (
    codigo text primary key
);

create table if not exists public.cadastrovinculoparametrotipodocumento (
    grupo int,
    empresa int,
    cnpjcpfcodigo text,
    tipocodigo int,
    tipodocumento int,
    formapagamento1 int,
    produtopadraoimportacaopedagio text,
    grupoprodutopadraoimportacaopedagio int,
    subgrupoprodutopadraoimportacaopedagio int,
    reduzidoimportacaopedagio int,
    baseparaimportacaopedagio int,
    centrocustoimportacaopedagio int,
    primary key (grupo, empresa, cnpjcpfcodigo, tipocodigo, tipodocumento)
);

-- Company settings and parameters per document type
create table if not exists public.empresaconfiguracao (
    grupo int,
    empresa int,
    primary key (grupo, empresa)
);

alter table public.empresaconfiguracao add column if not exists checarduplicidadenotafiscalentrada int not null default 1;

create table if not exists public.empresaparametro (
    grupo int,
    empresa int,
    tipodocumento int,
    buscarmotorista int not null default 0,
    utilizarcentrocustoedictf int not null default 0,
    primary key (grupo, empresa, tipodocumento)
);

-- Route of a manifest, for the cost centre of a receipt taken from the vehicle's last route.
alter table public.manifesto add column if not exists trajeto int;

-- Route of the last manifest (not cancelled) issued up to p_periodo with the vehicle as tractor or
-- trailer.
create or replace function public.fnc_manifesto_busca_ultimoveiculo(p_grupo int, p_empresa int, p_filial int, p_unidade int, p_veiculo text, p_periodo timestamp)
returns table (trajeto int) language sql stable as $$
    select m.trajeto
      from public.manifesto m
     where m.grupo = p_grupo and m.empresa = p_empresa and m.dtcancelamento is null and m.dtemissao <= p_periodo
       and p_veiculo in (m.veiculo, m.carreta1, m.carreta2, m.carreta3)
     order by m.dtemissao desc
     limit 1;
$$;

-- Simple pre-invoices of fuel-card (CTF) and toll files. status: 1 Aprovado, 2 ComErro;
-- executandoimportacao: 1 importing, 2 imported, 3 turned into an entry invoice.
create table if not exists public.prenotafiscalsimples (
    id int primary key,
    tipodocumento int,
    grupo int,
    empresa int,
    filial int,
    unidade int,
    diferenciadornumerosequencia int,
    serie int,
    numerosequencia int,
    fornecedor text,
    cnpjcpfcodigoemissor text,
    dtemissao timestamp,
    dtentrada timestamp not null,
    dtinc timestamp not null,
    dtprocessado timestamp,
    dtfinalizacaoimportacao timestamp,
    codigousuario int not null,
    usuarioemissor int not null,
    semaforo int not null,
    identificadorimportacao text,
    executandoimportacao int not null,
    tipo int not null,
    status int not null,
    situacao int not null,
    cancelado int not null,
    erroimportacao text,
    veiculo text,
    motorista text,
    tipofrota int,
    empresalocado int,
    filiallocado int,
    unidadelocado int,
    cnpjcpfcodigoveiculo text,
    filialproprietaria int,
    condicaopagamento int,
    formapagamento int,
    moedautilizada int not null,
    tipocombustivel text,
    complementodescricaoproduto text,
    quantidadetotalcombustivel numeric,
    valorunitario numeric,
    valortotal numeric,
    valordesconto numeric,
    valorapagar numeric
);

create table if not exists public.prenotafiscalsimplesitem (
    idnota int,
    sequenciaitem int,
    grupo int not null,
    empresa int not null,
    filial int not null,
    unidade int not null,
    diferenciadorsequencia int not null,
    dtinc timestamp not null,
    produto text,
    grupoproduto int,
    subgrupoproduto int,
    reduzido int,
    basepara int,
    centrocusto int,
    tipocombustivel int,
    complementodescricaoproduto text,
    quantidade numeric,
    valorunitario numeric,
    valortotal numeric,
    valordesconto numeric,
    primary key (idnota, sequenciaitem)
);

create table if not exists public.prenotafiscalsimpleserro (
    id bigint generated by default as identity primary key,
    idnota int not null,
    sequenciaitem int not null,
    tipoerro int not null,
    mensagem text,
    dtinc timestamp not null
);

-- Entry invoices and their items
create table if not exists public.notafiscalentrada (
    id int primary key,
    grupo int not null,
    empresa int not null,
    fornecedor text,
    numero int not null,
    dtemissao timestamp
);

alter table public.notafiscalentrada
    add column if not exists filial int,
    add column if not exists unidade int,
    add column if not exists diferenciadornumero int,
    add column if not exists dtentrada timestamp,
    add column if not exists condicaopagamento int,
    add column if not exists formapagamento int,
    add column if not exists valortotal numeric,
    add column if not exists valordesconto numeric,
    add column if not exists valorapagar numeric,
    add column if not exists idprenotafiscalsimples int,
    add column if not exists usuario int,
    add column if not exists dtinc timestamp;

create table if not exists public.notafiscalentradaitem (
    idnotafiscalentrada int references public.notafiscalentrada,
    sequenciaitem int,
    produto text not null,
    grupoproduto int,
    subgrupoproduto int,
    reduzido int,
    basepara int,
    centrocusto int,
    quantidade numeric,
    valorunitario numeric,
    valortotal numeric,
    valordesconto numeric,
    primary key (idnotafiscalentrada, sequenciaitem)
);

-- Turns a pre-invoice and its items into an entry invoice and marks it done (executandoimportacao
-- 3). When it has no items, an item has no product or the supplier already has an entry invoice of
-- that number and emission date, it records why (prenotafiscalsimpleserro, erroimportacao) and
-- sets the pre-invoice ComErro instead.
create or replace function public.fnc_prenotafiscalsimples_processar(p_id int)
returns table (erro boolean, mensagem text) language plpgsql as $$
declare
    n public.prenotafiscalsimples;
    v_erro text;
    v_id int;
begin
    select * into n from public.prenotafiscalsimples p where p.id = p_id;
    if not found then
        return query select true, 'Pré-nota ' || p_id || ' não encontrada';
        return;
    end if;
    if not exists (select 1 from public.prenotafiscalsimplesitem i where i.idnota = p_id) then
        v_erro := 'Pré-nota sem itens';
    elsif exists (select 1 from public.prenotafiscalsimplesitem i where i.idnota = p_id and coalesce(i.produto, '') = '') then
        v_erro := 'Item da pré-nota sem produto';
    elsif exists (select 1 from public.notafiscalentrada e
                   where e.grupo = n.grupo and e.empresa = n.empresa and e.fornecedor = n.fornecedor
                     and e.numero = n.numerosequencia and e.dtemissao is not distinct from n.dtemissao) then
        v_erro := 'Nota fiscal de entrada do fornecedor ' || n.fornecedor || ' e número ' || n.numerosequencia || ' já existe';
    end if;
    if v_erro is not null then
        insert into public.prenotafiscalsimpleserro (idnota, sequenciaitem, tipoerro, mensagem, dtinc)
        values (p_id, 1, 99, v_erro, localtimestamp);
        update public.prenotafiscalsimples p
           set status = 2, erroimportacao = coalesce(p.erroimportacao, '') || v_erro || ';'
         where p.id = p_id;
        return query select true, v_erro;
        return;
    end if;
    v_id := public.fnc_sequence('public.notafiscalentrada', null, null, null, null, null, null);
    insert into public.notafiscalentrada (id, grupo, empresa, filial, unidade, diferenciadornumero, fornecedor, numero, dtemissao, dtentrada,
        condicaopagamento, formapagamento, valortotal, valordesconto, valorapagar, idprenotafiscalsimples, usuario, dtinc)
    values (v_id, n.grupo, n.empresa, n.filial, n.unidade, n.diferenciadornumerosequencia, n.fornecedor, n.numerosequencia, n.dtemissao,
        n.dtentrada, n.condicaopagamento, n.formapagamento, n.valortotal, n.valordesconto, n.valorapagar, p_id, n.codigousuario,
        localtimestamp);
    insert into public.notafiscalentradaitem (idnotafiscalentrada, sequenciaitem, produto, grupoproduto, subgrupoproduto, reduzido, basepara,
        centrocusto, quantidade, valorunitario, valortotal, valordesconto)
    select v_id, i.sequenciaitem, i.produto, i.grupoproduto, i.subgrupoproduto, i.reduzido, i.basepara, i.centrocusto, i.quantidade,
           i.valorunitario, i.valortotal, i.valordesconto
      from public.prenotafiscalsimplesitem i
     where i.idnota = p_id;
    update public.prenotafiscalsimples p set executandoimportacao = 3, dtprocessado = localtimestamp where p.id = p_id;
    return query select false, 'Nota fiscal de entrada ' || v_id || ' gerada';
end;
$$;
