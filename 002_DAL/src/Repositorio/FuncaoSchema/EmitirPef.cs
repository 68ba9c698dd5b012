/*
 * Builds the call of fnc_emitir_pef from one EmitirPEF entry. It sets the function name, chooses
 * row-style passing, and copies 46 values out of the entry in a fixed order.
 */
namespace DAL.Repositorio.FuncaoSchema
{
    /// <summary>
    /// Describes a call that issues an electronic freight payment and returns its number; the
    /// entry goes as one row (tipoParametro.Type), its fields in the order below.
    /// </summary>
    public class EmitirPef : Funcao
    {
        /// <summary>
        /// Every value is read from e when the object is built, so a null entry throws
        /// NullReferenceException.
        /// </summary>
        public EmitirPef(Model.FuncaoSchema.Entrada.EmitirPEF e)
        {
            // The name has no schema prefix, unlike most calls in this namespace, so it resolves
            // the way the database resolves an unqualified function name.
            this.nome = "fnc_emitir_pef";
            // With Type, the values go as one composite row, nome((p0, p1, ...)). The array order
            // must therefore match the field order of that row type.
            this.tipoParametro = tipoParametro.Type;
            // Position is the only link to the row's fields: inserting, removing or swapping one
            // entry shifts every later field.
            this.parametros = new object[] {
                e.grupo, e.empresa, e.filial, e.unidade, e.codigousuario,
                e.tipoDocumento, e.grupoDocumento, e.empresaDocumento, e.filialDocumento, e.unidadeDocumento,
                e.CnpjCpfCodigoEmissorDocumento, e.DataEmissaoDocumento, e.diferenciadorNumeroDocumento, e.serieDocumento, e.numeroSequenciaDocumento,
                e.formaPagamento, e.tipoContaDepositoFrete, e.bancoDepositoFrete, e.agenciaDepositoFrete, e.contaDepositoFrete,
                e.CnpjCpfCodigoAdministradoraPef, e.vinculoAdministradoraPef, e.numeroCartao, e.administradoraPef, e.tipoFavorecidoAdiantamento,
                e.tipofavorecidosaldo, e.formapagamentosaldo, e.tipocontadepositofretesaldo, e.bancodepositofretesaldo, e.agenciadepositofretesaldo,
                e.contadepositofretesaldo, e.numerocartaosaldo, e.SolucaoValePedagioPEF, e.tipofavorecidopefvalepedagio, e.numerocartaopefvalepedagio,
                e.valorTarifaSaque, e.qtdTransacaoTarifaSaque, e.valorTotalTarifaSaque, e.valorTarifaTransferencia, e.qtdTransacaoTarifaTransferencia,
                e.valorTotalTarifaTransferencia, e.formaPagamentoValePedagio, e.numeroTag, e.categoriaVeiculo, e.caminhoValePedagio,
                e.sequenciaPEF
            };
        }
    }
}
