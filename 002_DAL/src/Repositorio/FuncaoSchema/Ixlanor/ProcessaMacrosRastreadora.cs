/*
 * Builds a call to ixlanor.fnc_processa_macrosrastreadora with four arguments. The class also
 * implements FuncaoBase over RetPadrao.
 */
using System;

namespace DAL.Repositorio.FuncaoSchema.Ixlanor
{
    public class ProcessaMacrosRastreadora : Funcao, Base.FuncaoBase<Model.FuncaoSchema.Ixlanor.RetPadrao>
    {
        public ProcessaMacrosRastreadora(Int32? pIdRastreadora, Int32? pCodigoMacro, String pDescricaoMacro, Boolean pDeletarRegistros)
        {
            execute(pIdRastreadora, pCodigoMacro, pDescricaoMacro, pDeletarRegistros);
        }

        private void execute(Int32? pIdRastreadora, Int32? pCodigoMacro, String pDescricaoMacro, Boolean pDeletarRegistros)
        {
            nome = @"ixlanor.fnc_processa_macrosrastreadora";
            // A null tracker id or macro code goes as DBNull. pDeletarRegistros is always a real
            // boolean in @p3.
            parametros = new object[] { pIdRastreadora, pCodigoMacro, pDescricaoMacro, pDeletarRegistros };
        }
    }
}
