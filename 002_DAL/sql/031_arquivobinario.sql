-- Stored files and the files, parameters and log of a queued export.
create table if not exists arquivo.arquivobinario (
    id bigint primary key,
    dtinc timestamp not null,
    tipoarquivo int not null,
    tipodocumento int,
    grupo int,
    empresa int,
    filial int,
    unidade int,
    diferenciadornumero int,
    serie int,
    numerosequencia int,
    cnpjcpfcodigoemissor text,
    dtemissao timestamp,
    nomearquivo text,
    extensao text,
    conteudoarquivo bytea,
    tamanho bigint,
    altura int,
    largura int,
    tipoarmazenamento int,
    idconfiguracaoarmazenamento int,
    caminhoarmazenamento text
);

create table if not exists arquivo.exportacaoarquivoarquivobinario (
    id bigserial primary key,
    idexportacaoarquivo bigint not null references arquivo.exportacaoarquivo,
    idarquivobinario bigint,
    dtinc timestamp not null,
    dtenvio timestamp,
    situacao int not null,
    tipoarmazenamento int,
    tipoarquivo int,
    nomearquivo text,
    extensao text,
    conteudoarquivo bytea,
    tamanho bigint
);

create table if not exists arquivo.exportacaoarquivolog (
    id bigserial primary key,
    idexportacaoarquivo bigint not null references arquivo.exportacaoarquivo,
    dtinc timestamp not null,
    mensagem text
);

create table if not exists arquivo.exportacaoarquivoparametro (
    id bigserial primary key,
    idexportacaoarquivo bigint not null references arquivo.exportacaoarquivo,
    nome text,
    valor text
);
