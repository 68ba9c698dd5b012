/*
 * Builds a call to ixlanor.fnc_arquivoedi_processar_importacao with five arguments. Any of the
 * four ids that is null is sent as DBNull by executaFuncao.
 */
namespace DAL.Repositorio.FuncaoSchema.Ixlanor
{
    public class ArquivoEdiProcessarImportacao : Funcao
    {
        public ArquivoEdiProcessarImportacao(int? usuario, long? idImportacaoEdi, long? idArquivoEdi, long? idRegistro, string parametrosAdicionais)
        {
            execute(usuario, idImportacaoEdi, idArquivoEdi, idRegistro, parametrosAdicionais);
        }

        private void execute(int? usuario, long? idImportacaoEdi, long? idArquivoEdi, long? idRegistro, string parametrosAdicionais)
        {
            nome = @"ixlanor.fnc_arquivoedi_processar_importacao";
            // Array position fixes the parameter name: usuario is @p0 and parametrosAdicionais is
            // @p4.
            parametros = new object[] { usuario, idImportacaoEdi, idArquivoEdi, idRegistro, parametrosAdicionais };
        }

    }
}
