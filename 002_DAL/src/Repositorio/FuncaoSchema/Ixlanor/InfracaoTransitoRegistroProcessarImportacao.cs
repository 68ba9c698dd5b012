/*
 * Builds a call to ixlanor.fnc_infracaotransito_registro_processar_importacao with seventeen
 * arguments for one traffic infraction record. executaFuncao binds them in array order as @p0 to
 * @p16.
 */
using System;

namespace DAL.Repositorio.FuncaoSchema.Ixlanor
{
    public class InfracaoTransitoRegistroProcessarImportacao : Funcao
    {
        /// <summary>
        /// datainfracao and codigoexterno are non-nullable. The due date and the three decimal
        /// amounts may be null.
        /// </summary>
        public InfracaoTransitoRegistroProcessarImportacao(Int32 grupo, Int32 empresa, String placa, String renavam, DateTime datainfracao, DateTime? vencimentoinfracao, int codigoexterno, String descricao, Decimal? valorpagar, Decimal? valorcomdesconto, Decimal? valordesconto, String localinfracao, String municipio, String guia, String ait, String codorgao, String boleto)
        {
            execute(grupo, empresa, placa, renavam, datainfracao, vencimentoinfracao, codigoexterno, descricao, valorpagar, valorcomdesconto, valordesconto, localinfracao, municipio, guia, ait, codorgao, boleto);
        }

        private void execute(Int32 grupo, Int32 empresa, String placa, String renavam, DateTime datainfracao, DateTime? vencimentoinfracao, int codigoexterno, String descricao, Decimal? valorpagar, Decimal? valorcomdesconto, Decimal? valordesconto, String localinfracao, String municipio, String guia, String ait, String codorgao, String boleto)
        {
            nome = @"ixlanor.fnc_infracaotransito_registro_processar_importacao";
            // The order must match the database function exactly: grupo is @p0, datainfracao is
            // @p4, valorpagar is @p8 and boleto is @p16. A null due date or a null amount is sent
            // as DBNull.
            parametros = new object[] {
                grupo
                , empresa
                , placa
                , renavam
                , datainfracao
                , vencimentoinfracao
                , codigoexterno
                , descricao
                , valorpagar
                , valorcomdesconto
                , valordesconto
                , localinfracao
                , municipio
                , guia
                , ait
                , codorgao
                , boleto
            };
        }
    }
}
