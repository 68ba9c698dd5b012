/*
 * Builds a call to ixlanor.fnc_api_documento_custos with eight integer arguments. executaFuncao
 * binds them in order as @p0 to @p7.
 */
using System;

namespace DAL.Repositorio.FuncaoSchema.Ixlanor
{
    public class ApiDocumentoCustos : Funcao
    {
        public ApiDocumentoCustos(int grupo, int empresa, int filial, int unidade, Int32 diferenciadorNumero, Int32 serie, Int32 numero, int tipodocumento)
        {
            execute(grupo, empresa, filial, unidade, diferenciadorNumero, serie, numero, tipodocumento);
        }

        private void execute(int grupo, int empresa, int filial, int unidade, Int32 diferenciadorNumero, Int32 serie, Int32 numero, Int32 tipodocumento)
        {
            nome = @"ixlanor.fnc_api_documento_custos";
            // Unlike ApiDocumento, tipodocumento comes last here, so the order must match this
            // function's own signature.
            parametros = new object[] { grupo, empresa, filial, unidade, diferenciadorNumero, serie, numero, tipodocumento };
        }
    }
}
