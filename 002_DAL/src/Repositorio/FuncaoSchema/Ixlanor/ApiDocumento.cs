/*
 * Describes a call to ixlanor.fnc_api_documento for Repositorio.executaFuncao. The constructor
 * stores the function name and the eight arguments in call order. Each argument becomes @p0 to
 * @p7, and null dates are sent as DBNull.
 */
using System;
using System.Collections.Generic;

namespace DAL.Repositorio.FuncaoSchema.Ixlanor
{
    public class ApiDocumento : Funcao
    {
        public ApiDocumento(int grupo, int empresa, int filial, int unidade, DateTime? dataInicial, DateTime? dataFinal, int tipoDocumento, List<string> chaveacesso)
        {
            execute(grupo, empresa, filial, unidade, dataInicial, dataFinal, tipoDocumento, chaveacesso);
        }

        private void execute(int grupo, int empresa, int filial, int unidade, DateTime? dataInicial, DateTime? dataFinal, int tipoDocumento, List<string> chaveacesso)
        {
            nome = @"ixlanor.fnc_api_documento";
            // The whole chaveacesso list is bound as the single parameter @p7.
            parametros = new object[] { grupo, empresa, filial, unidade, dataInicial, dataFinal, tipoDocumento, chaveacesso };
        }
    }
}
