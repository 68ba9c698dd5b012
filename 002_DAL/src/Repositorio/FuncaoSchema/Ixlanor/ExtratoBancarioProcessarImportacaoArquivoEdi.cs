/*
 * Builds a call to ixlanor.fnc_extratobancario_processar_importacao_arquivoedi with four
 * arguments. Nullable values that are null are sent as DBNull.
 */
using System;

namespace DAL.Repositorio.FuncaoSchema.Ixlanor
{
    public class ExtratoBancarioProcessarImportacaoArquivoEdi : Funcao
    {
        public ExtratoBancarioProcessarImportacaoArquivoEdi(Int32? usuario, long? id, long? idArquivoEdiImportado, string parametrosAdicionais)
        {
            execute(usuario, id, idArquivoEdiImportado, parametrosAdicionais);
        }

        private void execute(Int32? usuario, long? id, long? idArquivoEdiImportado, string parametrosAdicionais)
        {
            nome = @"ixlanor.fnc_extratobancario_processar_importacao_arquivoedi";
            // The order is user, id, imported file id, then parametrosAdicionais, bound as @p0 to
            // @p3.
            parametros = new object[] { usuario, id, idArquivoEdiImportado, parametrosAdicionais };
        }

    }
}
