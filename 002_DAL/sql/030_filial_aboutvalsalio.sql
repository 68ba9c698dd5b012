-- Branches and the data of this installation.
create table if not exists public.filial (
    grupo int not null,
    empresa int not null,
    codigo int not null,
    digitocnpj int,
    apelido text,
    ativoinativo int,
    cep int,
    pais text,
    uf text,
    cidade text,
    endereco text,
    numero int,
    complemento text,
    dtinc timestamp,
    dtalt timestamp,
    inscricaoestadual text,
    bairro text,
    cnpj text,
    contato text,
    matriz int not null default 0,
    inscricaomunicipal text,
    numerorntrc text,
    dtinativo timestamp,
    senhatotem text,
    primary key (grupo, empresa, codigo)
);

create table if not exists public.aboutvalsalio (
    id int primary key,
    versaosistema text,
    releasesistema text,
    subreleasesistema text,
    urlnorvetor text,
    usuarionorvetor text,
    senhanorvetor text,
    dataultimaverificacaonorvetor timestamp,
    idclientetelnetointegra bigint
);
