/*
 * Builds a call to ixlanor.fnc_xmlemissaonotafiscalentrada_processar_vinculoedi with four
 * arguments. Null values are sent as DBNull.
 */
namespace DAL.Repositorio.FuncaoSchema.Ixlanor
{
    public class XmlEmissaoNotaFiscalEntradaProcessarVinculoEdi : Funcao
    {
        public XmlEmissaoNotaFiscalEntradaProcessarVinculoEdi(int? usuario, long? idArquivoEdi, int? tipoOperacao, string parametrosAdicionais)
        {
            execute(usuario, idArquivoEdi, tipoOperacao, parametrosAdicionais);
        }

        private void execute(int? usuario, long? idArquivoEdi, int? tipoOperacao, string parametrosAdicionais)
        {
            nome = @"ixlanor.fnc_xmlemissaonotafiscalentrada_processar_vinculoedi";
            // The order is user, file id, operation type and extra parameters, bound as @p0 to
            // @p3.
            parametros = new object[] { usuario, idArquivoEdi, tipoOperacao, parametrosAdicionais };
        }

    }
}
