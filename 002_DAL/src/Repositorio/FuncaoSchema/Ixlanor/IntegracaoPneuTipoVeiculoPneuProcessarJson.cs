/*
 * Builds a call to ixlanor.fnc_integracaopneu_tipoveiculopneu_processar_json with an id and a JSON
 * text. They are bound as @p0 and @p1.
 */
using System;

namespace DAL.Repositorio.FuncaoSchema.Ixlanor
{
    public class IntegracaoPneuTipoVeiculoPneuProcessarJson : Funcao
    {
        public IntegracaoPneuTipoVeiculoPneuProcessarJson(Int32 pnIdIntegPneuTpVeic, String pcJSON)
        {
            execute(pnIdIntegPneuTpVeic, pcJSON);
        }

        private void execute(Int32 pnIdIntegPneuTpVeic, String pcJSON)
        {
            nome = @"ixlanor.fnc_integracaopneu_tipoveiculopneu_processar_json";
            // The JSON goes as a plain string parameter, and no parsing happens here.
            parametros = new object[] { pnIdIntegPneuTpVeic, pcJSON };
        }
    }
}
