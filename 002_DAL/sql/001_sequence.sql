-- Keys handed out by name, per group, company and branch: fnc_sequence('schema.tabela', grupo,
-- empresa, filial, ...) returns the next number of that series, starting at 1.
create table public.sequencia (
    nome text not null,
    grupo int not null default 0,
    empresa int not null default 0,
    filial int not null default 0,
    valor int not null,
    primary key (nome, grupo, empresa, filial)
);

create or replace function public.fnc_sequence(p_nome text, p_grupo int, p_empresa int, p_filial int, p_reservado1 int, p_reservado2 int, p_reservado3 int)
returns int language sql as $$
    insert into public.sequencia as s (nome, grupo, empresa, filial, valor)
    values (lower(p_nome), coalesce(p_grupo, 0), coalesce(p_empresa, 0), coalesce(p_filial, 0), 1)
    on conflict (nome, grupo, empresa, filial) do update set valor = s.valor + 1
    returning valor;
$$;
