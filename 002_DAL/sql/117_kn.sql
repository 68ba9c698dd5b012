-- KN (ACON) accounting export: the GL voucher
-- and AP invoice sources read by fnc_integracaokn_query_glvoucher_interface and
-- fnc_exporta_registro_ap_154, and the ACON account-code mapping with its pending list
-- (fnc_cadastro_deparapendente_acon).

-- ACON account code of a supplier/creditor (CNPJ/CPF/code) per group and company.
create table if not exists public.deparaacon (
    grupo int,
    empresa int,
    cnpjcpfcodigo text,
    accountcode text not null,
    primary key (grupo, empresa, cnpjcpfcodigo)
);

-- CNPJ/CPF/codes waiting for an ACON mapping; tipo 1 = account code.
create table if not exists public.deparapendenteacon (
    grupo int,
    empresa int,
    cnpjcpfcodigo text,
    tipo int,
    dtinc timestamp not null default now(),
    primary key (grupo, empresa, cnpjcpfcodigo, tipo)
);

-- Accounting of a document for the GL voucher (EDI 758): header and its detail lines.
create table if not exists public.integracaokn_glvoucher (
    grupo int,
    empresa int,
    filial int,
    unidade int,
    diferenciadornumero int,
    serie int,
    numero int,
    dtemissao timestamp not null,
    dtcancelamento timestamp,
    companycode text,
    description text,
    cnpjcpfcodigofornecedor text,
    primary key (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
);

-- tipodetail FSL (job file line) or GL (ledger account line); debitcreditamounttype D or C.
create table if not exists public.integracaokn_glvoucher_detalhe (
    grupo int,
    empresa int,
    filial int,
    unidade int,
    diferenciadornumero int,
    serie int,
    numero int,
    item int,
    tipodetail text not null,
    glaccountcode text,
    jobfileno text,
    chargecategory text,
    debitcreditamounttype text not null,
    lcamount numeric(15,2) not null,
    glparticular1 text,
    primary key (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, item),
    foreign key (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
        references public.integracaokn_glvoucher
);

-- Payable document for the AP invoice (EDI 719) with its related documents 1 and 2, and its lines.
create table if not exists public.integracaokn_ap (
    tipodocumento int,
    grupo int,
    empresa int,
    filial int,
    unidade int,
    diferenciadornumero int,
    serie int,
    numero int,
    dtemissao timestamp not null,
    cnpjcpfcodigo text,
    companycode text,
    itemno text,
    itemtype text,
    itemcurrencycode text,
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
    numerosequenciaitem1 int,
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
    primary key (tipodocumento, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
);

create table if not exists public.integracaokn_ap_item (
    tipodocumento int,
    grupo int,
    empresa int,
    filial int,
    unidade int,
    diferenciadornumero int,
    serie int,
    numero int,
    item int,
    reference text,
    chargecode text,
    fileno text,
    trafficreference text,
    lcyamount numeric(15,2) not null,
    primary key (tipodocumento, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, item),
    foreign key (tipodocumento, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
        references public.integracaokn_ap
);

-- GL voucher lines of the documents of the group, company and branch issued (indicator E) or
-- cancelled (indicator C, debit and credit swapped) in the period; p_numero '0' or '' = every
-- document. Missing codes come as '*'; the FSL creditor is the supplier's ACON account.
create or replace function public.fnc_integracaokn_query_glvoucher_interface(
    p_grupo int, p_empresa int, p_filial int, p_numero text, p_datainicial timestamp, p_datafinal timestamp)
returns table (
    pk_documento text,
    indicadoremissaocancelado text,
    grupodocumento int,
    empresadocumento int,
    filialdocumento int,
    unidadedocumento int,
    diferenciadornumerodocumento int,
    seriedocumento int,
    numerodocumento int,
    cnpjcpfcodigofornecedor text,
    companycode text,
    voucherdate timestamp,
    description text,
    qtdregdetalhamento int,
    totaldebitlcamount numeric,
    tipodetail text,
    jobfileno text,
    chargecategory text,
    fslcreditor text,
    glaccountcode text,
    debitcreditamounttype text,
    lcamount numeric,
    glparticular1 text)
language sql stable as $$
    with documento as (
        select h.*, 'E'::text as indicador
          from public.integracaokn_glvoucher h
         where h.dtemissao::date between p_datainicial::date and p_datafinal::date
        union all
        select h.*, 'C'::text
          from public.integracaokn_glvoucher h
         where h.dtcancelamento::date between p_datainicial::date and p_datafinal::date
    ), linha as (
        select h.*, d.item, d.tipodetail, d.jobfileno, d.chargecategory, d.glaccountcode, d.lcamount, d.glparticular1,
               case when h.indicador = 'C' then (case d.debitcreditamounttype when 'D' then 'C' else 'D' end)
                    else d.debitcreditamounttype end as debitcredito
          from documento h
          join public.integracaokn_glvoucher_detalhe d
            on (d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero)
             = (h.grupo, h.empresa, h.filial, h.unidade, h.diferenciadornumero, h.serie, h.numero)
         where h.grupo = p_grupo and h.empresa = p_empresa and h.filial = p_filial
           and (coalesce(p_numero, '') in ('', '0') or h.numero::text = p_numero)
    )
    select concat_ws('-', l.grupo, l.empresa, l.filial, l.unidade, l.diferenciadornumero, l.serie, l.numero),
           l.indicador, l.grupo, l.empresa, l.filial, l.unidade, l.diferenciadornumero, l.serie, l.numero,
           l.cnpjcpfcodigofornecedor,
           coalesce(nullif(l.companycode, ''), '*'),
           l.dtemissao,
           l.description,
           (count(*) over w)::int,
           coalesce(sum(l.lcamount) filter (where l.debitcredito = 'D') over w, 0),
           l.tipodetail,
           coalesce(nullif(l.jobfileno, ''), '*'),
           coalesce(nullif(l.chargecategory, ''), '*'),
           coalesce((select p.accountcode from public.deparaacon p
                      where p.grupo = l.grupo and p.empresa = l.empresa and p.cnpjcpfcodigo = l.cnpjcpfcodigofornecedor), '*'),
           coalesce(nullif(l.glaccountcode, ''), '*'),
           l.debitcredito,
           l.lcamount,
           l.glparticular1
      from linha l
    window w as (partition by l.grupo, l.empresa, l.filial, l.unidade, l.diferenciadornumero, l.serie, l.numero, l.indicador)
     order by l.grupo, l.empresa, l.filial, l.unidade, l.diferenciadornumero, l.serie, l.numero, l.indicador desc, l.item
$$;

-- AP invoice lines of the payable documents of the group, company and branch issued in the
-- period; type or number 0 = every type or number. AccountCode is the supplier's ACON account
-- (null when unmapped); the accrual is there when document 1 (if any) has an issue record of the
-- GL voucher export (EDI 758) that was not cancelled.
create or replace function public.fnc_exporta_registro_ap_154(
    p_grupo int, p_empresa int, p_filial int, p_tipodocumento int, p_numero int, p_datainicial timestamp, p_datafinal timestamp)
returns table (
    pk_documento text,
    tipodocumento int,
    grupodocumento int,
    empresadocumento int,
    filialdocumento int,
    unidadedocumento int,
    diferenciadornumerodocumento int,
    seriedocumento int,
    numerosequenciadocumento int,
    cnpjcpfcodigodocumento text,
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
    numerosequenciaitem1 int,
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
    companycodexml text,
    accountcode text,
    itemno text,
    itemdatexml text,
    itemtype text,
    itemcurrencycode text,
    lcyamount text,
    lcyamounttot text,
    reference text,
    chargecode text,
    fileno text,
    trafficreference text,
    mensagemcomplemento text,
    possuiloteaccrual boolean)
language sql stable as $$
    select concat_ws('-', a.tipodocumento, a.grupo, a.empresa, a.filial, a.unidade, a.diferenciadornumero, a.serie, a.numero),
           a.tipodocumento, a.grupo, a.empresa, a.filial, a.unidade, a.diferenciadornumero, a.serie, a.numero,
           a.cnpjcpfcodigo,
           a.tipodocumento1, a.grupodocumento1, a.empresadocumento1, a.filialdocumento1, a.unidadedocumento1,
           a.cnpjcpfcodigoemissordocumento1, a.dtemissaodocumento1, a.diferenciadornumerodocumento1,
           a.seriedocumento1, a.numerosequenciadocumento1, a.numerosequenciaitem1,
           a.tipodocumento2, a.grupodocumento2, a.empresadocumento2, a.filialdocumento2, a.unidadedocumento2,
           a.cnpjcpfcodigoemissordocumento2, a.dtemissaodocumento2, a.diferenciadornumerodocumento2,
           a.seriedocumento2, a.numerosequenciadocumento2,
           a.companycode,
           (select p.accountcode from public.deparaacon p
             where p.grupo = a.grupo and p.empresa = a.empresa and p.cnpjcpfcodigo = a.cnpjcpfcodigo),
           a.itemno,
           to_char(a.dtemissao, 'YYYY-MM-DD'),
           a.itemtype,
           a.itemcurrencycode,
           i.lcyamount::text,
           (sum(i.lcyamount) over (partition by a.tipodocumento, a.grupo, a.empresa, a.filial, a.unidade, a.diferenciadornumero, a.serie, a.numero))::numeric(15,2)::text,
           i.reference, i.chargecode, i.fileno, i.trafficreference,
           format('Empresa: %s, Filial: %s, Documento: %s, Numero/Sequencia: %s, CNPJ/CPF/Codigo: %s',
                  a.empresa, a.filial, a.tipodocumento, a.numero, a.cnpjcpfcodigo),
           a.numerosequenciadocumento1 is null or exists (
               select 1 from public.loteexportacaoedi_registro r
                where r.ediexportacao = 758 and r.cancelamentoenviado = 2 and coalesce(r.situacaoenvio, '') <> 'C'
                  and r.grupodocumento = a.grupodocumento1 and r.empresadocumento = a.empresadocumento1
                  and r.filialdocumento = a.filialdocumento1 and r.unidadedocumento = a.unidadedocumento1
                  and r.diferenciadornumerodocumento = a.diferenciadornumerodocumento1
                  and r.seriedocumento = a.seriedocumento1 and r.numerosequenciadocumento = a.numerosequenciadocumento1)
      from public.integracaokn_ap a
      join public.integracaokn_ap_item i
        on (i.tipodocumento, i.grupo, i.empresa, i.filial, i.unidade, i.diferenciadornumero, i.serie, i.numero)
         = (a.tipodocumento, a.grupo, a.empresa, a.filial, a.unidade, a.diferenciadornumero, a.serie, a.numero)
     where a.grupo = p_grupo and a.empresa = p_empresa and a.filial = p_filial
       and (p_tipodocumento = 0 or a.tipodocumento = p_tipodocumento)
       and (p_numero = 0 or a.numero = p_numero)
       and a.dtemissao::date between p_datainicial::date and p_datafinal::date
     order by a.tipodocumento, a.grupo, a.empresa, a.filial, a.unidade, a.diferenciadornumero, a.serie, a.numero, i.item
$$;

-- Puts a CNPJ/CPF/code on the pending ACON mapping list (tipo 1 = account code) unless it is
-- mapped or already pending; returns the rows added (1 or 0).
create or replace function public.fnc_cadastro_deparapendente_acon(
    p_grupo int, p_empresa int, p_cnpjcpfcodigo text, p_tipo int)
returns int
language sql as $$
    with novo as (
        insert into public.deparapendenteacon (grupo, empresa, cnpjcpfcodigo, tipo)
        select p_grupo, p_empresa, p_cnpjcpfcodigo, p_tipo
         where not exists (select 1 from public.deparaacon p
                            where p.grupo = p_grupo and p.empresa = p_empresa and p.cnpjcpfcodigo = p_cnpjcpfcodigo)
        on conflict do nothing
        returning 1
    )
    select count(*)::int from novo
$$;
