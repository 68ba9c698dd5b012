/*
 * Builds a call to ixlanor.fnc_geradados_macrorastreadora with three nullable integers. The class
 * also implements FuncaoBase over RetGeraDadosMacroRastreadora.
 */
using System;

namespace DAL.Repositorio.FuncaoSchema.Ixlanor
{
    public class GeraDadosMacroRastreadora : Funcao, Base.FuncaoBase<Model.FuncaoSchema.Ixlanor.RetGeraDadosMacroRastreadora>
    {
        public GeraDadosMacroRastreadora(Int32? grupo, Int32? empresa, Int32? idRastreadora)
        {
            execute(grupo, empresa, idRastreadora);
        }

        private void execute(int? grupo, int? empresa, int? idRastreadora)
        {
            nome = @"ixlanor.fnc_geradados_macrorastreadora";
            // Each null here is bound as DBNull, in order @p0 to @p2.
            parametros = new object[] { grupo, empresa, idRastreadora };
        }
    }
}
