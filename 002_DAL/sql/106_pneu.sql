-- Issue 6: tyre positions of a vehicle and the positions of a vehicle type in a tyre integration.

-- Positions of the vehicle's type in the integration configuration p_idintegpneucfg (through
-- tipoveiculo_integracaopneu and integracaopneu_tipoveiculo), each with the tyre of grupo and
-- empresa fitted there on the vehicle and that tyre's external code; empty positions give nulls.
create or replace function ixlanor.fnc_pneu_retornar_posicoes(p_grupo int, p_empresa int, p_placa text, p_idintegpneucfg int)
returns table (posicao int, descricao text, numerofogo text, codigoexternopneu text)
language sql stable as $$
    select tp.posicao, tp.descricao, p.numerofogo, pi.codigoexterno
      from public.veiculo v
      join public.tipoveiculo_integracaopneu tvi on tvi.idintegpneucfg = p_idintegpneucfg and tvi.codigotipoveiculo = v.tipoveiculo
      join public.integracaopneu_tipoveiculo itv on itv.idintegpneucfg = p_idintegpneucfg and itv.codigoexterno = tvi.codigoexterno
      join public.integracaopneu_tipoveiculopneu tp on tp.idintegpneutpveic = itv.id
      left join public.pneu p on p.grupo = p_grupo and p.empresa = p_empresa and p.veiculo = v.placa and p.posicao = tp.posicao
      left join public.pneu_integracaopneu pi on pi.idintegpneucfg = p_idintegpneucfg and pi.grupo = p.grupo
                                             and pi.empresa = p.empresa and pi.numerofogo = p.numerofogo
     where v.placa = p_placa
     order by tp.posicao;
$$;

-- Stores the positions that p_json lists for the vehicle type p_idintegpneutpveic
-- (integracaopneu_tipoveiculo.id): an array of {"position": n, "description": "..."}; a position
-- already stored gets the new description, a new one a row keyed by the table's sequence.
-- Returns every position the vehicle type then has.
create or replace function ixlanor.fnc_integracaopneu_tipoveiculopneu_processar_json(p_idintegpneutpveic int, p_json text)
returns table (id int, posicao int, descricao text)
language plpgsql as $$
#variable_conflict use_column
declare
    r record;
begin
    if not exists (select 1 from public.integracaopneu_tipoveiculo t where t.id = p_idintegpneutpveic) then
        raise exception 'Tipo de veículo % não encontrado na integração de pneus', p_idintegpneutpveic;
    end if;

    for r in select (e->>'position')::int as pos, e->>'description' as des
               from json_array_elements(p_json::json) e loop
        update public.integracaopneu_tipoveiculopneu t
           set descricao = r.des
         where t.idintegpneutpveic = p_idintegpneutpveic and t.posicao = r.pos;
        if not found then
            insert into public.integracaopneu_tipoveiculopneu (id, idintegpneutpveic, posicao, descricao, dtinc)
            values (public.fnc_sequence('public.integracaopneu_tipoveiculopneu', null, null, null, null, null, null),
                    p_idintegpneutpveic, r.pos, r.des, now());
        end if;
    end loop;

    return query
        select t.id, t.posicao, t.descricao
          from public.integracaopneu_tipoveiculopneu t
         where t.idintegpneutpveic = p_idintegpneutpveic
         order by t.posicao;
end;
$$;
