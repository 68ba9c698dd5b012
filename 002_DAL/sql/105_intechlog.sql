-- Issue 5: the rows the IntechLog integration logs (manutencao.integracaointechlog_*) name, and
-- the functions that read them. Each *_select function returns the log row with the data of the
-- vehicle, registration (driver, customer or supplier), shipment schedule or pickup it names;
-- fnc_integracaointechlog_cadastrospendenteenvio lists the vehicle and registration logs still to
-- be sent (situacao 0).

-- Registrations (drivers, customers, suppliers), by CNPJ/CPF/code.
create table if not exists public.cadastro (
    codigo text primary key
);
alter table public.cadastro add column if not exists nome text;
alter table public.cadastro add column if not exists cidade text;
alter table public.cadastro add column if not exists uf text;

-- Pickups.
create table if not exists public.coleta (
    grupo int,
    empresa int,
    filial int,
    unidade int,
    diferenciadornumero int,
    serie int,
    numero int,
    primary key (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
);
alter table public.coleta add column if not exists dtcoleta timestamp;
alter table public.coleta add column if not exists remetente text;
alter table public.coleta add column if not exists veiculo text;
alter table public.coleta add column if not exists motorista text;

-- Shipment schedules.
create table if not exists public.programacaoembarque (
    grupo int,
    empresa int,
    diferenciadornumero int,
    numero int,
    primary key (grupo, empresa, diferenciadornumero, numero)
);
alter table public.programacaoembarque add column if not exists dtembarque timestamp;
alter table public.programacaoembarque add column if not exists veiculo text;
alter table public.programacaoembarque add column if not exists motorista text;
alter table public.programacaoembarque add column if not exists cliente text;

create or replace function manutencao.fnc_integracaointechlog_veiculo_select(p_id int)
returns table (id bigint, acao int, placa text, codigorenavam text, numerofrota text, tipoveiculo int, proprietario text)
language sql stable as $$
    select l.id, l.acao, v.placa, v.codigorenavam, v.numerofrota, v.tipoveiculo, v.proprietario
      from manutencao.integracaointechlog_veiculo l
      join public.veiculo v on v.placa = l.placaveiculo
     where l.id = p_id;
$$;

create or replace function manutencao.fnc_integracaointechlog_motorista_cliente_fornecedor_select(p_id int)
returns table (id bigint, acao int, vinculo int, cnpjcpfcodigo text, nome text, cidade text, uf text)
language sql stable as $$
    select l.id, l.acao, l.vinculo, c.codigo, c.nome, c.cidade, c.uf
      from manutencao.integracaointechlog_motorista_cliente_fornecedor l
      join public.cadastro c on c.codigo = l.cnpjcpfcodigo
     where l.id = p_id;
$$;

create or replace function manutencao.fnc_integracaointechlog_programacaoembarque_select(p_id int)
returns table (id bigint, grupo int, empresa int, diferenciadornumero int, numero int, dtembarque timestamp, veiculo text, motorista text, cliente text)
language sql stable as $$
    select l.id, p.grupo, p.empresa, p.diferenciadornumero, p.numero, p.dtembarque, p.veiculo, p.motorista, p.cliente
      from manutencao.integracaointechlog_programacaoembarque l
      join public.programacaoembarque p on p.grupo = l.grupo and p.empresa = l.empresa
                                      and p.diferenciadornumero = l.diferenciadornumero and p.numero = l.numero
     where l.id = p_id;
$$;

create or replace function manutencao.fnc_integracaointechlog_coleta_select(p_id int)
returns table (id bigint, grupo int, empresa int, filial int, unidade int, diferenciadornumero int, serie int, numero int,
               dtcoleta timestamp, remetente text, veiculo text, motorista text)
language sql stable as $$
    select l.id, c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero,
           c.dtcoleta, c.remetente, c.veiculo, c.motorista
      from manutencao.integracaointechlog_coleta l
      join public.coleta c on c.grupo = l.grupo and c.empresa = l.empresa and c.filial = l.filial and c.unidade = l.unidade
                          and c.diferenciadornumero = l.diferenciadornumero and c.serie = l.serie and c.numero = l.numero
     where l.id = p_id;
$$;

create or replace function manutencao.fnc_integracaointechlog_cadastrospendenteenvio()
returns table (tipocadastro text, id bigint, codigo text, acao int)
language sql stable as $$
    select 'veiculo', l.id, l.placaveiculo, l.acao
      from manutencao.integracaointechlog_veiculo l
     where l.situacao = 0
    union all
    select 'motorista_cliente_fornecedor', l.id, l.cnpjcpfcodigo, l.acao
      from manutencao.integracaointechlog_motorista_cliente_fornecedor l
     where l.situacao = 0
    order by 1, 2;
$$;
