/*
 * Builds a call to ixlanor.fnc_contacorrente_processar_importacao_arquivoedi with four arguments.
 * Null user or id values are sent as DBNull.
 */
using System;

namespace DAL.Repositorio.FuncaoSchema.Ixlanor
{
    public class ContaCorrenteProcessarImportacaoArquivoEdi : Funcao
    {
        public ContaCorrenteProcessarImportacaoArquivoEdi(Int32? usuario, long? id, long? idArquivoEdiImportado, string parametrosAdicionais)
        {
            execute(usuario, id, idArquivoEdiImportado, parametrosAdicionais);
        }

        private void execute(Int32? usuario, long? id, long? idArquivoEdiImportado, string parametrosAdicionais)
        {
            nome = @"ixlanor.fnc_contacorrente_processar_importacao_arquivoedi";
            // The arguments are bound in order: usuario is @p0, id is @p1, idArquivoEdiImportado
            // is @p2 and parametrosAdicionais is @p3.
            parametros = new object[] { usuario, id, idArquivoEdiImportado, parametrosAdicionais };
        }

    }
}
