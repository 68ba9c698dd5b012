-- Pre-export queue: documents to generate as PDF, XML or text and the export they become
-- (issue 14).

create table if not exists arquivo.preexportacaoarquivo (
    id bigint primary key,
    dtinc timestamp not null,
    dtalt timestamp,
    usuarioinclusao int,
    tipodocumento int,
    grupo int,
    empresa int,
    filial int,
    unidade int,
    cnpjcpfcodigo text,
    dtemissao timestamp,
    diferenciadornumero int,
    serie int,
    numerosequencia int,
    tipoenvio int not null,
    situacao int not null default 0,
    descricao text,
    emaildestinatario text,
    emailretorno text,
    emailassunto text,
    emailconteudo text,
    emailtipo int not null default 0,
    emailcopiaoculta text,
    emailcopia text,
    emailfinalidadeenvio int not null default 0,
    diretorioexportacao text,
    ftpservidor text,
    ftpcaminhopasta text,
    ftpporta text,
    ftptipoconexao int not null default 0,
    ftpusuario text,
    ftpsenha text,
    enviok int not null default 0,
    obrigatorioanexoemail int not null default 0,
    identificadordownload text,
    compactar int not null default 0,
    agruparpdf int not null default 0,
    enviarurl int not null default 0,
    idexportacaoarquivo bigint
);

create table if not exists arquivo.preexportacaoarquivocomposicao (
    id bigint primary key,
    idpreexportacaoarquivo bigint not null references arquivo.preexportacaoarquivo,
    dtinc timestamp not null,
    dtalt timestamp,
    dtgeracaodocumento timestamp,
    tipodocumentogerar int not null,
    parametro text,
    situacao int not null default 0,
    tipodocumento int,
    grupo int,
    empresa int,
    filial int,
    unidade int,
    diferenciadornumero int,
    serie int,
    numerosequencia int,
    dtemissao timestamp,
    cnpjcpfcodigo text,
    chaveacesso text,
    observacao text,
    idarquivobinariopdf bigint,
    idarquivobinarioxml bigint,
    idarquivobinariotext bigint,
    idrelatorio bigint,
    idrelatorioupload bigint,
    emissaoeletronica int not null default 0,
    finalidadexml int not null default 0,
    nomearquivopdf text,
    nomearquivoxml text,
    nomearquivotext text,
    agruparpdf int not null default 0
);

-- XML of an electronic document by type and access key: finalidade 1 = emission, any other =
-- cancellation (only a cancelled document has one); sequencia 0 = the latest stored XML, else
-- that one; tipoxml 'PROC' = the authorised XML as stored, the only kind kept here.
create or replace function fnc_documentoeletronico_exportar_xml(p_tipodocumento int, p_chaveacesso text, p_finalidade int, p_sequencia int, p_tipoxml text)
returns table (conteudoxml text) language sql as $$
    select x.conteudoxml
      from public.xmldocumentoeletronico x
     where x.tipodocumento = p_tipodocumento
       and x.chaveacesso = p_chaveacesso
       and (p_finalidade = 1 or x.dtcancelamento is not null)
       and (p_sequencia = 0 or x.sequencia = p_sequencia)
       and upper(p_tipoxml) = 'PROC'
     order by x.sequencia desc
     limit 1
$$;

-- XML of the carta de correção (document type 59) stored for a document number: the latest one.
create or replace function fnc_cartacorrecao_exportar_xml(p_grupo int, p_empresa int, p_filial int, p_unidade int, p_diferenciadornumero int, p_numerosequencia int)
returns table (conteudoxml text) language sql as $$
    select x.conteudoxml
      from public.xmldocumentoeletronico x
     where x.tipodocumento = 59
       and x.grupo = p_grupo
       and x.empresa = p_empresa
       and x.filial = p_filial
       and x.unidade = p_unidade
       and x.diferenciadornumerosequencia = p_diferenciadornumero
       and x.numerosequencia = p_numerosequencia
     order by x.sequencia desc
     limit 1
$$;
