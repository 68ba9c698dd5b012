
/*
 * Builds a call to ixlanor.fnc_programacaoentrega_processar_arquivoedi with eight arguments. The
 * class also implements FuncaoBase over the matching ProgramacaoEntregaProcessarArquivoEdi model.
 */
namespace DAL.Repositorio.FuncaoSchema.Ixlanor
{
    public class ProgramacaoEntregaProcessarArquivoEdi : Funcao, Base.FuncaoBase<Model.FuncaoSchema.Ixlanor.ProgramacaoEntregaProcessarArquivoEdi>
    {
        public ProgramacaoEntregaProcessarArquivoEdi(int codigoUsuario, int grupo, int empresa, int filial, int unidade, string embarcadora, int? idarquivoedi, string parametrosadd)
        {
            Execute(codigoUsuario, grupo, empresa, filial, unidade, embarcadora,idarquivoedi, parametrosadd);
        }

        private void Execute(int codigoUsuario, int grupo, int empresa, int filial, int unidade, string embarcadora, int? idarquivoedi, string parametrosadd)
        {
            nome = @"ixlanor.fnc_programacaoentrega_processar_arquivoedi";
            // Bound as @p0 to @p7 in this order. Only idarquivoedi is nullable among the integers,
            // and a null there is sent as DBNull in @p6.
            parametros = new object[] { codigoUsuario, grupo, empresa, filial, unidade, embarcadora, idarquivoedi, parametrosadd };
        }

    }
}
