
/*
 * Builds a call to ixlanor.fnc_programacaoentrega_processar_importacao for one imported delivery
 * schedule line. The class also implements FuncaoBase over the matching model type. The
 * constructor passes thirty-nine values straight to execute, which stores them as the positional
 * argument array.
 */
namespace DAL.Repositorio.FuncaoSchema.Ixlanor
{
    public class ProgramacaoEntregaProcessarImportacao : Funcao, Base.FuncaoBase<Model.FuncaoSchema.Ixlanor.ProgramacaoEntregaProcessarImportacao>
    {

        /// <summary>
        /// Only sequencia is nullable among the integers. Every text field, including the two
        /// deadline dates, is a string and may be null.
        /// </summary>
        public ProgramacaoEntregaProcessarImportacao(int tipoIntegracao, int codigoUsuario, int tipoInclusao, int grupo, int empresa, int filial, int unidade, int? sequencia, string vpc, string railHead, string shipmentNumber, string ediControlNo, string carrier, string Quote, string salesOrder, string identificacaoIntercambio, string razaoSocialRemetente, string pcPaisRemetente, string ufRemetente, string cidadeRemetente, string enderecoRemetente, string cepRemetente, string identificationCodeRemetente, string dataPrazoInicial, string dataPrazoFinal, string interchangeIdCliente, string interchangeIdTransportadora, string material, string materialDescription, string destinationCode, string destinationCity, string destinationState, string destinationName, string serialNumber, string vehicle, string vehicleName, string vehicleType, string accessory, string specialInstructions)
        {
            // This call must list the arguments in exactly the same order as execute's parameters,
            // or values land in the wrong slots.
            execute(tipoIntegracao, codigoUsuario, tipoInclusao, grupo, empresa, filial, unidade, sequencia, vpc, railHead, shipmentNumber, ediControlNo, carrier, Quote, salesOrder, identificacaoIntercambio, razaoSocialRemetente, pcPaisRemetente, ufRemetente, cidadeRemetente, enderecoRemetente, cepRemetente, identificationCodeRemetente, dataPrazoInicial, dataPrazoFinal, interchangeIdCliente, interchangeIdTransportadora, material, materialDescription, destinationCode, destinationCity, destinationState, destinationName, serialNumber, vehicle, vehicleName, vehicleType, accessory, specialInstructions);
        }

        /// <summary>
        /// Parameter order here defines the SQL argument order, so a new field must be inserted at
        /// the matching position in the database function too.
        /// </summary>
        private void execute(int tipoIntegracao, int codigoUsuario, int tipoInclusao, int grupo, int empresa, int filial, int unidade, int? sequencia, string vpc, string railHead, string shipmentNumber, string ediControlNo, string carrier, string Quote, string salesOrder, string identificacaoIntercambio, string razaoSocialRemetente, string pcPaisRemetente, string ufRemetente, string cidadeRemetente, string enderecoRemetente, string cepRemetente, string identificationCodeRemetente, string dataPrazoInicial, string dataPrazoFinal, string interchangeIdCliente, string interchangeIdTransportadora, string material, string materialDescription, string destinationCode, string destinationCity, string destinationState, string destinationName, string serialNumber, string vehicle, string vehicleName, string vehicleType, string accessory, string specialInstructions)
        {
            nome = @"ixlanor.fnc_programacaoentrega_processar_importacao";
            // executaFuncao binds these as @p0 to @p38: tipoIntegracao is @p0, sequencia is @p7,
            // dataPrazoInicial is @p23 and specialInstructions is @p38. A null is sent as DBNull,
            // and the dates go as text with no conversion here.
            parametros = new object[] { tipoIntegracao, codigoUsuario, tipoInclusao, grupo, empresa, filial, unidade, sequencia, vpc, railHead, shipmentNumber, ediControlNo, carrier, Quote, salesOrder, identificacaoIntercambio, razaoSocialRemetente, pcPaisRemetente, ufRemetente, cidadeRemetente, enderecoRemetente, cepRemetente, identificationCodeRemetente, dataPrazoInicial, dataPrazoFinal, interchangeIdCliente, interchangeIdTransportadora, material, materialDescription, destinationCode, destinationCity, destinationState, destinationName, serialNumber, vehicle, vehicleName, vehicleType, accessory, specialInstructions };
        }
    }
}
