/*
 * Stores electronic freight payment records and calls database functions to read the next sequence
 * number, read a document's default payment settings and issue a payment. The long emitirPEF
 * overload chains these steps. It reads the defaults, maps them into the issue input and runs the
 * issue function. It then reloads the created record by grupo, empresa and the returned id, sets
 * the payees, numeroCiot and plate, and updates the record. The function-call methods log and
 * rethrow, while inserir logs and returns false.
 */
using DAL.Repositorio.Base;
using DAL.Repositorio.FuncaoSchema;
using System;
using System.Linq;

namespace DAL.Repositorio
{
    public class PagamentoEletronicoFrete : Repositorio<Model.PagamentoEletronicoFrete>, IDisposable
    {
        public PagamentoEletronicoFrete() { }
        public PagamentoEletronicoFrete(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Returns true only when no record with the same key exists and insert succeeds. An
        /// existing key is logged at debug level and a failed insert at error level; both give
        /// false rather than throwing.
        /// </summary>
        public bool inserir(Model.PagamentoEletronicoFrete pagamentoEletronicoFrete)
        {
            Model.PagamentoEletronicoFrete pagamentoEletronicoFreteRetorno;

            if (get(pagamentoEletronicoFrete.key()) == null)
            {
                try
                {
                    pagamentoEletronicoFreteRetorno = insert(pagamentoEletronicoFrete);
                    return true;
                }
                catch (Exception e)
                {
                    Logger.Logger.error(this.ToString(), e);
                    return false;
                }
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "Pagamento Eletronico de Frete :" + pagamentoEletronicoFrete.keyToString() + " Já existe");
                return false;
            }
        }

        /// <summary>
        /// Reads the next value of the pagamentoeletronicofrete sequence for one grupo and empresa
        /// through the Sequence function. An empty result gives 0, because FirstOrDefault on int
        /// yields default(int).
        /// </summary>
        public int sequence(int grupo, int empresa)
        {
            int sequence = int.MinValue;
            try
            {
                sequence = executaFuncao<int>(new Sequence("pagamentoeletronicofrete", grupo, empresa)).FirstOrDefault();
            }
            catch (Exception e)
            {
                Logger.Logger.error(this.ToString(), e);
                // Failures are logged with the full exception, then rethrown as a plain Exception
                // carrying only the message, so callers cannot catch by the original exception
                // type.
                throw new Exception(e.Message);
            }
            return sequence;
        }

        /// <summary>
        /// Loads the default payment settings for one shipping document. It returns null when the
        /// function yields no row.
        /// </summary>
        public Model.FuncaoSchema.BuscaDadosPef buscaDadosPef(int tipoDocumento, int grupo, int empresa, int filial, int unidade, int diferenciadorNumero, int? serie, int numero)
        {
            Model.FuncaoSchema.BuscaDadosPef retorno = null;
            try
            {
                // Only the first row of the function result is used; any further rows are ignored.
                retorno = executaFuncao<Model.FuncaoSchema.BuscaDadosPef>(new BuscaDadosPef(tipoDocumento, grupo, empresa, filial, unidade, diferenciadorNumero, serie, numero)).FirstOrDefault();
            }
            catch (Exception e)
            {
                Logger.Logger.error(this.ToString(), e);
                throw new Exception(e.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Runs the issue function with a fully built input and returns its first int. The other
        /// overload treats that value as the new record's id when it is not negative. Exceptions
        /// are logged and rethrown as in sequence.
        /// </summary>
        public int emitirPEF(Model.FuncaoSchema.Entrada.EmitirPEF entrada)
        {
            int retorno = int.MinValue;
            try
            {
                retorno = executaFuncao<int>(new EmitirPef(entrada)).FirstOrDefault();
            }
            catch (Exception e)
            {
                Logger.Logger.error(this.ToString(), e);
                throw new Exception(e.Message);
            }

            return retorno;
        }
        public int emitirPEF(int tipoDocumento, int grupo, int empresa, int filial, int unidade, int diferenciadorNumero, int? serie, int numero, int codigoUsuario, string cnpjCpfCodigoMotorista, string cnpjCpfCodigoProprietario, string placa, string numeroCiot, long? sequenciaPEF)
        {
            // Lookup, issue, reload and update all go through this one repository built on the
            // same trx, so they share the caller's transaction.
            PagamentoEletronicoFrete pagamentoEletronicoFreteDAL = new PagamentoEletronicoFrete(trx);
            Model.FuncaoSchema.BuscaDadosPef buscaDadosPef = pagamentoEletronicoFreteDAL.buscaDadosPef(tipoDocumento, grupo, empresa, filial, unidade, diferenciadorNumero, serie, numero);
            // Without default settings nothing is issued; int.MinValue, as when the issue returns no row.
            if (buscaDadosPef == null) { return int.MinValue; }

            // Grupo, empresa, filial and unidade double as the document's owner fields. Nullable
            // settings fall back to 0 and a null serie becomes 0, while text and card fields pass
            // through as they are, possibly null. numeroTag, categoriaVeiculo and
            // caminhoValePedagio stay null.
            Model.FuncaoSchema.Entrada.EmitirPEF emitirPEF = new Model.FuncaoSchema.Entrada.EmitirPEF
            {
                grupo = grupo,
                empresa = empresa,
                filial = filial,
                unidade = unidade,
                codigousuario = codigoUsuario,
                tipoDocumento = tipoDocumento,
                grupoDocumento = grupo,
                empresaDocumento = empresa,
                filialDocumento = filial,
                unidadeDocumento = unidade,
                CnpjCpfCodigoEmissorDocumento = null,
                DataEmissaoDocumento = null,
                diferenciadorNumeroDocumento = diferenciadorNumero,
                serieDocumento = (serie == null) ? 0 : (int)serie,
                numeroSequenciaDocumento = numero,
                formaPagamento = buscaDadosPef.formapagamentopefpadrao ?? 0,
                tipoContaDepositoFrete = buscaDadosPef.tipocontabancaria ?? 0,
                bancoDepositoFrete = buscaDadosPef.bancodeposito ?? 0,
                agenciaDepositoFrete = buscaDadosPef.agenciadeposito,
                contaDepositoFrete = buscaDadosPef.contadeposito,
                CnpjCpfCodigoAdministradoraPef = buscaDadosPef.cnpjcpfcodigoadministradorapefpadrao,
                vinculoAdministradoraPef = (int)Model.Enums.TipoVinculoAdministradoraPef.FRETE,
                numeroCartao = buscaDadosPef.NumeroCartaoAdiantamento,
                administradoraPef = buscaDadosPef.codigoadministradorapef ?? 0,
                tipoFavorecidoAdiantamento = buscaDadosPef.CodInternoTipoFavorecidoAdiantamento ?? 0,
                tipofavorecidosaldo = buscaDadosPef.CodInternoTipoFavorecidoSaldo ?? 0,
                formapagamentosaldo = buscaDadosPef.formapagamentopefsaldopadrao ?? 0,
                tipocontadepositofretesaldo = buscaDadosPef.tipoContaBancariaSaldo ?? 0,
                bancodepositofretesaldo = buscaDadosPef.bancodepositosaldo ?? 0,
                agenciadepositofretesaldo = buscaDadosPef.agenciadepositosaldo,
                contadepositofretesaldo = buscaDadosPef.contadepositosaldo,
                numerocartaosaldo = buscaDadosPef.numeroCartaoSaldo,
                SolucaoValePedagioPEF = buscaDadosPef.solucaovalepedagiopef,
                tipofavorecidopefvalepedagio = buscaDadosPef.tipofavorecidopefvalepedagio,
                numerocartaopefvalepedagio = buscaDadosPef.numerocartaopefvalepedagio,
                valorTarifaSaque = buscaDadosPef.valorTarifaSaque,
                qtdTransacaoTarifaSaque = buscaDadosPef.qtdPadraoTransferencia ?? 0,
                valorTotalTarifaSaque = buscaDadosPef.valorTarifaSaque,
                valorTarifaTransferencia = buscaDadosPef.valorTarifaTransferencia,
                qtdTransacaoTarifaTransferencia = buscaDadosPef.qtdPadraoTransferencia ?? 0,
                valorTotalTarifaTransferencia = buscaDadosPef.valorTotalTarifatransferencia,
                formaPagamentoValePedagio = buscaDadosPef.formapagamentopefsaldopadrao ?? 0,
                numeroTag = null,
                categoriaVeiculo = null,
                caminhoValePedagio = null,
                sequenciaPEF = sequenciaPEF
            };

            int pagamentoeletronicofrete = pagamentoEletronicoFreteDAL.emitirPEF(emitirPEF);
            // A negative result is passed back unchanged and no record is read or changed.
            // Otherwise it is the id that, with grupo and empresa, locates the record the function
            // just created.
            if (pagamentoeletronicofrete < 0) { return pagamentoeletronicofrete; }
            Model.PagamentoEletronicoFrete pef = pagamentoEletronicoFreteDAL.get(grupo, empresa, pagamentoeletronicofrete);

            // The favored type is converted to a string to build the key. A null
            // CodInternoTipoFavorecidoAdiantamento becomes the empty string, which finds no entry.
            Model.AdministradoraPefTipoFavorecido administradoraPefTipoFavorecido = new Model.AdministradoraPefTipoFavorecido
            { codigo_id = buscaDadosPef.codigoadministradorapef ?? 0, tipoFavorecido = buscaDadosPef.CodInternoTipoFavorecidoAdiantamento.ToString() };
            // Replaces the probe object with the stored entry, or with null when the administrator
            // and favored-type pair is not registered.
            administradoraPefTipoFavorecido = new DAL.Repositorio.AdministradoraPefTipoFavorecido(trx).get(administradoraPefTipoFavorecido.key());
            // The balance payee is always the owner; only the advance payee switches to the driver
            // when the administrator's favored type is Motorista; without an entry it is the owner.
            pef.cnpjCpfCodigoFavorecido = cnpjCpfCodigoProprietario;
            if (administradoraPefTipoFavorecido != null && administradoraPefTipoFavorecido.codigoInterno == (int)Model.Enums.TipoFavorecido.Motorista) { pef.cnpjCpfCodigoFavorecidoAdiantamento_id = cnpjCpfCodigoMotorista; }
            else { pef.cnpjCpfCodigoFavorecidoAdiantamento_id = cnpjCpfCodigoProprietario; }
            // These caller values are set only here, after the issue, so they replace whatever the
            // reloaded record held for these fields; the update then persists them in the same
            // transaction.
            pef.numeroCiot = numeroCiot;
            pef.veiculo = placa;
            pagamentoEletronicoFreteDAL.update(pef);

            return pagamentoeletronicofrete;
        }
    }
}
