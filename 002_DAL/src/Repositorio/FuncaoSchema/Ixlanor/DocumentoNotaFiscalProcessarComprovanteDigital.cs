/*
 * Builds a call to ixlanor.fnc_documento_notafiscal_processar_comprovantedigital with fifteen
 * positional arguments. They are bound as @p0 to @p14.
 */
using System;

namespace DAL.Repositorio.FuncaoSchema.Ixlanor
{
    public class DocumentoNotaFiscalProcessarComprovanteDigital : Funcao
    {
        public DocumentoNotaFiscalProcessarComprovanteDigital(Int32 pUsuario, Int32 pTipoDocumento, Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, Int32 pUnidade, Int32 pDiferenciadorNumero, Int32 pSerie, Int32 pNumero)
        {
            execute(pUsuario, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero);
        }

        private void execute(Int32 pUsuario, Int32 pTipoDocumento, Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, Int32 pUnidade, Int32 pDiferenciadorNumero, Int32 pSerie, Int32 pNumero)
        {
            nome = @"ixlanor.fnc_documento_notafiscal_processar_comprovantedigital";
            // The char 'A' is fixed as @p0, the nine integers take @p1 to @p9, and the five
            // trailing nulls go as DBNull in @p10 to @p14. Adding or removing an entry shifts
            // every later name.
            parametros = new object[] { 'A', pUsuario, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero,
                                        null, null, null,null, null };
        }
    }
}
