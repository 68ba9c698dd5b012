-- Service registry and service log (mapped by the Logger and by the DAL).
create table manutencao.gerenciamentoservico (
    codigoservico int primary key,
    nome varchar(8000) not null,
    descricao varchar(8000),
    versao text,
    status int,
    dtultimaexecucao timestamp,
    tipo int not null default 1,
    ativoinativo int not null default 1,
    dtinativo timestamp
);

create table manutencao.gerenciamentoservico_parametro (
    codigoservico int not null references manutencao.gerenciamentoservico,
    nomeparametro varchar(8000) not null,
    descricaoparametro varchar(8000),
    formatoparametro int not null default 1,
    valorparametro varchar(8000),
    visivel int not null default 1,
    lista int not null default 2,
    agrupador text,
    primary key (codigoservico, nomeparametro)
);

create table manutencao.gerenciamentoservico_parametro_lista (
    codigoservico int not null,
    nomeparametro varchar(8000) not null,
    valorparametro varchar(8000) not null,
    primary key (codigoservico, nomeparametro, valorparametro),
    foreign key (codigoservico, nomeparametro) references manutencao.gerenciamentoservico_parametro
);

create table manutencao.gerenciamentoservico_versao (
    sequencia bigint primary key,
    codigoservico int not null,
    versao text not null,
    dtversao timestamp not null,
    descricao text,
    dtinc timestamp not null default now(),
    dtalt timestamp,
    usuario text,
    observacaoinstalacao text,
    versaosistema varchar(20) not null default '',
    releasesistema varchar(20) not null default '',
    subreleasesistema int
);

create table manutencao.logservico (
    sequencia int primary key,
    codigoservico int not null references manutencao.gerenciamentoservico,
    datahora timestamp,
    tipolog int,
    rotina text,
    mensagem text,
    contexto text,
    tipodocumento int,
    grupo int,
    empresa int,
    filial int,
    unidade int,
    diferenciadornumero int,
    serie int,
    numerosequencia bigint,
    cnpjcpfcodigoemissor varchar(20),
    dtemissao timestamp,
    usuariosistema text,
    computador text,
    chaveacesso text,
    seq_gerardocumentoautomatico bigint
);
