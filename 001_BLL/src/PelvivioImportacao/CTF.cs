/*
 * Imports a batch of parsed fuel (CTF) or toll (Pedagio) pre-invoices into the database and later
 * hands the stored ones to a database routine for processing. importa walks the documents in
 * supplier and then vehicle order, checks each against supplier, link, unit, company and vehicle
 * data, and inserts it with one item row and its error rows. All repositories share one
 * transaction. Every inserted row carries a per-call GUID, and on an exception the rows under that
 * GUID are deleted. processa later picks approved pre-invoices whose executandoImportacao is 2 and
 * passes them one by one to fncProcessaNotaSimples.
 */
using DAL;
using DAL.Repositorio.Base;
using Logger;
using Model;
using Model.Enums.EdiImportacao;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Util;
using RetornoProcessamentoArquivo = Model.EdiImportacao.RetornoProcessamentoArquivo;
using SituacaoArquivo = Model.Enums.SituacaoArquivo;
using TipoNotaFiscalSimples = Model.Enums.TipoNotaFiscalSimples;
using PreNotaFiscalSimplesRepositorio = DAL.Repositorio.PreNotaFiscalSimples;
using PreNotaFiscalSimplesItemRepositorio = DAL.Repositorio.PreNotaFiscalSimplesItem;
using PreNotaFiscalSimplesErroRepositorio = DAL.Repositorio.PreNotaFiscalSimplesErro;
using TipoVeiculoCentroCustoRepositorio = DAL.Repositorio.TipoVeiculoCentroCusto;
using ManifestoRepositorio = DAL.Repositorio.Manifesto;
using VeiculoRepositorio = DAL.Repositorio.Veiculo;
using VeiculoMotoristaRepositorio = DAL.Repositorio.VeiculoMotorista;
using ProdutoCliforFornecedorRepositorio = DAL.Repositorio.ProdutoCliforFornecedor;
using NotaFiscalEntradaRepositorio = DAL.Repositorio.NotaFiscalEntrada;
using EmpresaConfiguracaoRepositorio = DAL.Repositorio.EmpresaConfiguracao;
using UnidadeParametroRepositorio = DAL.Repositorio.UnidadeParametro;
using EmpresaParametroRepositorio = DAL.Repositorio.EmpresaParametro;
using CadastroRepositorio = DAL.Repositorio.Cadastro;
using CadastroVinculoParametroTipoDocumentoRepositorio = DAL.Repositorio.CadastroVinculoParametroTipoDocumento;
using ProdutoRepositorio = DAL.Repositorio.Produto;
using ProdutoAgrupamentoRepositorio = DAL.Repositorio.ProdutoAgrupamento;
using TrajetoRepositorio = DAL.Repositorio.Trajeto;

namespace BLL.PelvivioImportacao
{
    /// <summary>
    /// Holds no fields; all state lives in local variables of each call, so instances keep nothing
    /// between calls.
    /// </summary>
    public class CTF
    {

        /// <summary>
        /// Returns a RetornoProcessamentoArquivo whose documento list gets one entry per input
        /// document: either the newly inserted pre-invoice or the already stored duplicate.
        /// situacaoArquivo becomes NaoEncontrado when any check fails, and NaoIncluido with
        /// erroImportacao when an exception aborts the batch. Documents with failed checks are
        /// still inserted with status ComErro rather than skipped. file is not read here; the
        /// parsed documents come in through listaPreNotaFiscalSimples.
        /// </summary>
        public RetornoProcessamentoArquivo importa(int grupo, int empresa, int filial, int unidade, string cnpjCpfCodigo, int usuario,
            TipoImportacao? tipoimportacao, FileInfo file, List<PreNotaFiscalSimples> listaPreNotaFiscalSimples)
        {

            // Fallback quantity of 1, used for both the header total and the item quantity when
            // the file gives no positive fuel quantity.
            int quantidade = 1;

            Logger.Logger.debug(ToString(), "Inicio Importação", null);

            RetornoProcessamentoArquivo retorno = new RetornoProcessamentoArquivo();

            // Every repository below gets this same transaction object, so their reads and writes
            // run through one context. The duplicate branch detaches an entity from this context
            // by calling trx.getContext().
            ITransacao trx = new Transacao(false);
            Logger.Logger.debug(ToString(), "Inicio Importação " + trx.ToString(), null);

            PreNotaFiscalSimplesRepositorio repPreNotaFiscalSimples = new PreNotaFiscalSimplesRepositorio(trx);
            PreNotaFiscalSimplesItemRepositorio repPreNotaFiscalSimplesItem = new PreNotaFiscalSimplesItemRepositorio(trx);
            PreNotaFiscalSimplesErroRepositorio repPreNotaFiscalSimplesErros = new PreNotaFiscalSimplesErroRepositorio(trx);
            TipoVeiculoCentroCustoRepositorio repTipoVeiculoCentroCusto = new TipoVeiculoCentroCustoRepositorio(trx);
            ManifestoRepositorio repManifesto = new ManifestoRepositorio(trx);
            VeiculoRepositorio repVeiculo = new VeiculoRepositorio(trx);
            VeiculoMotoristaRepositorio repVeiculoMotorista = new VeiculoMotoristaRepositorio(trx);
            ProdutoCliforFornecedorRepositorio repProdutoCliforFornecedor = new ProdutoCliforFornecedorRepositorio(trx);
            NotaFiscalEntradaRepositorio repNotaFiscalEntrada = new NotaFiscalEntradaRepositorio(trx);
            EmpresaConfiguracaoRepositorio repEmpresaConfiguracao = new EmpresaConfiguracaoRepositorio(trx);
            UnidadeParametroRepositorio repUnidadeParametro = new UnidadeParametroRepositorio(trx);
            EmpresaParametroRepositorio repEmpresaParametro = new EmpresaParametroRepositorio(trx);
            CadastroRepositorio repCadastroRepositorio = new CadastroRepositorio(trx);
            CadastroVinculoParametroTipoDocumentoRepositorio repCadastroVinculoParametroTipoDocumento = new CadastroVinculoParametroTipoDocumentoRepositorio(trx);
            ProdutoRepositorio repProdutoRepositorio = new ProdutoRepositorio(trx);
            ProdutoAgrupamentoRepositorio repProdutoAgrupamentoRepositorio = new ProdutoAgrupamentoRepositorio(trx);
            TrajetoRepositorio repTrajeto = new TrajetoRepositorio(trx);
            // Set back to Aprovado for each document and switched to ComErro by that document's
            // errors; it is assigned to doc.status before the insert.
            Status statusImportacao = Status.Aprovado;

            // One identifier per call, stamped on every inserted document. The catch block uses it
            // to delete this run's rows, and finalizaImportacao uses it to close the run.
            string identificadorImportacao = Guid.NewGuid().ToString();

            try
            {
                // Unit and company parameters are read once, before the loop. If one is missing,
                // the same error is recorded on every document of the batch.
                UnidadeParametro unidadeParametro = repUnidadeParametro.get(grupo, empresa, filial, unidade, (int)Model.Enums.TipoDeDocumento.Pre_Nota_Fiscal_Simples);
                EmpresaParametro empresaParametro = repEmpresaParametro.get(grupo, empresa, (int)Model.Enums.TipoDeDocumento.Pre_Nota_Fiscal_Simples);
                // Selects the duplicate-check mode: 2 checks supplier, number and emission date; 3
                // checks supplier and number; any other value, or no configuration row (which
                // gives 0), skips the check.
                int verificaDuplicidadeNotaFiscalEntrada = repEmpresaConfiguracao.getWhere(x => x.grupo == grupo && x.empresa_id == empresa).Select(x => x.checarDuplicidadeNotaFiscalEntrada).FirstOrDefault();

                // These three variables act as one-entry caches across loop iterations. A query
                // runs only when the supplier or plate differs from the previous document's. That
                // is why the list is sorted by supplier and vehicle.
                Veiculo veiculo = null;
                Model.Cadastro cadstro = null;
                CadastroVinculoParametroTipoDocumento cadastroVinculoParametroTipoDocumento = null;
                int SequenciaLog = 0;

                // Sorting by fornecedor and then veiculo groups equal suppliers and plates, so the
                // caches below are reused. Example: documents for supplier A with plates X, X, Y
                // load the supplier once and the vehicle twice.
                foreach (PreNotaFiscalSimples doc in listaPreNotaFiscalSimples.OrderBy(x => x.fornecedor).ThenBy(x => x.veiculo))
                {
                    SequenciaLog++;
                    // Toll files may leave the supplier empty; then the caller's cnpjCpfCodigo is
                    // used. This must happen before the duplicate lookup, which keys on
                    // fornecedor.
                    doc.fornecedor = (doc.fornecedor == null && tipoimportacao == Model.Enums.EdiImportacao.TipoImportacao.Pedagio) ? cnpjCpfCodigo : doc.fornecedor;

                    // A document counts as already imported when a stored pre-invoice matches
                    // supplier, number, emission date and plate. A null DtEmissao makes this cast
                    // throw, which sends the whole batch to the outer catch.
                    if (repPreNotaFiscalSimples.verificaNotaImportada(doc.fornecedor, doc.NumeroSequencia, (DateTime)doc.DtEmissao, doc.veiculo) == null)
                    {
                        // The sequence value is the shared key: the header id, the item's
                        // idNota_id and every error row's document reference.
                        int id = repPreNotaFiscalSimples.sequence();

                        PreNotaFiscalSimplesItem item = new PreNotaFiscalSimplesItem();
                        List<PreNotaFiscalSimplesErro> erros = new List<PreNotaFiscalSimplesErro>();
                        TipoVeiculoCentroCusto tipoVeiculoCentroCusto = null;
                        Produto produtoCombustivel = null;
                        // Reset for each document so one document's errors do not mark the next
                        // one ComErro.
                        statusImportacao = Status.Aprovado;

                        doc.Grupo = grupo;
                        doc.Empresa = empresa;
                        doc.Filial = filial;
                        doc.Unidade = unidade;
                        doc.id = id;
                        // Formatting to text and parsing back drops the sub-second part, so dtinc
                        // holds whole seconds.
                        doc.dtinc = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        doc.TipoDocumento = (int)Model.Enums.TipoDeDocumento.Pre_Nota_Fiscal_Simples;
                        doc.codigoUsuario = usuario;
                        doc.usuarioEmissor = usuario;
                        doc.semaforo = 0;
                        doc.identificadorImportacao = identificadorImportacao;
                        // Trimmed before the supplier and link lookups, so surrounding spaces in
                        // the file do not cause a failed lookup.
                        doc.fornecedor = doc.fornecedor?.Trim();
                        doc.executandoImportacao = 1;
                        doc.CnpjCpfCodigoEmissor = doc.fornecedor;

                        // When the lookup returned null, cadstro stays null, so the next document
                        // queries again even for the same supplier.
                        if (cadstro == null || cadstro?.codigo != doc.fornecedor)
                        {
                            cadstro = repCadastroRepositorio.get(doc.fornecedor);
                            if (cadstro == null)
                            {
                                Logger.Logger.debug(ToString(), "Fornecedor: " + doc.fornecedor + " não cadastrado ", null);
                                // Error rows take the document id from the sequence above, so they
                                // attach to this header when inserted after it.
                                erros.Add(new PreNotaFiscalSimplesErro("Fornecedor: " + doc.fornecedor + " não cadastrado ", id, 1, 99));
                                statusImportacao = Status.ComErro;
                                doc.ErroImportacao += "Fornecedor: " + doc.fornecedor + " não cadastrado;";
                                retorno.situacaoArquivo = SituacaoArquivo.NaoEncontrado;
                            }
                        }

                        // The link found here is used further down: it supplies the toll
                        // cost-centre fallback, the toll default product fields and
                        // formaPagamento. When it is null, those steps either leave values empty
                        // or keep the document's own.
                        if (cadastroVinculoParametroTipoDocumento == null || cadastroVinculoParametroTipoDocumento.cnpjCpfCodigo != doc.fornecedor)
                        {
                            if (cadastroVinculoParametroTipoDocumento?.cnpjCpfCodigo != doc.fornecedor)
                            {
                                cadastroVinculoParametroTipoDocumento = repCadastroVinculoParametroTipoDocumento.get(grupo, empresa, doc.fornecedor, 2, (int)Model.Enums.TipoDeDocumento.Pre_Nota_Fiscal_Simples);
                                if (cadastroVinculoParametroTipoDocumento == null)
                                {
                                    Logger.Logger.debug(ToString(), "Parametros por tipo de documento não definidos para o CNPJ: " + doc.fornecedor, null);
                                    erros.Add(new PreNotaFiscalSimplesErro("Parametros por tipo de documento não definidos para o CNPJ: " + doc.fornecedor, id, 1, 99));
                                    statusImportacao = Status.ComErro;
                                    doc.ErroImportacao += "Parametros por tipo de documento não definidos para o CNPJ: " + doc.fornecedor + ";";
                                    retorno.situacaoArquivo = SituacaoArquivo.NaoEncontrado;
                                }
                            }
                        }

                        bool checarDuplicidadeEntradaSimplificada = true;
                        if (verificaDuplicidadeNotaFiscalEntrada == 2)
                        {
                            // A false result is treated as the note already existing as a regular
                            // inbound invoice. Example: mode 2 with supplier S, number 123 and the
                            // same emission date already stored gives false, and the document gets
                            // status ComErro.
                            checarDuplicidadeEntradaSimplificada = repNotaFiscalEntrada.checarDuplicidadeNotaSimples((int)doc.Grupo, (int)doc.Empresa, doc.fornecedor, (int)doc.NumeroSequencia, doc.DtEmissao);
                        }
                        else if (verificaDuplicidadeNotaFiscalEntrada == 3)
                        {
                            checarDuplicidadeEntradaSimplificada = repNotaFiscalEntrada.checarDuplicidadeNotaSimples((int)doc.Grupo, (int)doc.Empresa, doc.fornecedor, (int)doc.NumeroSequencia);
                        }
                        

                        if (!checarDuplicidadeEntradaSimplificada)
                        {
                            Logger.Logger.debug(ToString(), "Nota fiscal de entrada simplificada do Fornecedor: " + doc.fornecedor + " e Número: " + doc.NumeroSequencia.ToString() + " já cadastrada em nota fiscal de entrada normal.", null);
                            erros.Add(new PreNotaFiscalSimplesErro("Nota fiscal de entrada simplificada do Fornecedor: " + doc.fornecedor + " e Número: " + doc.NumeroSequencia.ToString() + " já cadastrada em nota fiscal de entrada normal.", id, 1, 99));
                            statusImportacao = Status.ComErro;
                            // preNota is the same object as doc, so the appended text lands on
                            // doc.ErroImportacao.
                            PreNotaFiscalSimples preNota = doc;
                            preNota.ErroImportacao = preNota.ErroImportacao + "Nota fiscal de entrada simplificada do Fornecedor: " + doc.fornecedor + " e Número: " + doc.NumeroSequencia.ToString() + " já cadastrada em nota fiscal de entrada normal;";
                            retorno.situacaoArquivo = SituacaoArquivo.NaoEncontrado;
                        }

                        if (unidadeParametro != null)
                        {
                            // The unit's payment condition is applied whenever the unit parameters
                            // exist, even if the default number differentiator is missing.
                            doc.condicaoPagamento = unidadeParametro.condicaoPagamento_id;

                            if (unidadeParametro.diferenciadorNumeroPadrao != null)
                            {
                                // This differentiator is later copied to
                                // item.diferenciadorSequencia through an Int32 cast.
                                doc.DiferenciadorNumeroSequencia = (int)unidadeParametro.diferenciadorNumeroPadrao;
                            }
                            else
                            {
                                Logger.Logger.debug(ToString(), "Parametros da unidade \"Diferenciado Numero Padrão\" não definido para a GEFU: " + grupo + "/" + empresa + "/" + filial + "/" + unidade, null);
                                erros.Add(new PreNotaFiscalSimplesErro(("Parametros da unidade \"Diferenciado Numero Padrão\" não definido para a GEFU: " + grupo + "/" + empresa + "/" + filial + "/" + unidade).ToString(), id, 1, 99));
                                statusImportacao = Status.ComErro;
                                PreNotaFiscalSimples preNota = doc;
                                preNota.ErroImportacao = preNota.ErroImportacao + "Parametros da unidade \"Diferenciado Numero Padrão\" não definido para a GEFU: " + grupo + "/" + empresa + "/" + filial + "/" + unidade + ";";
                                retorno.situacaoArquivo = SituacaoArquivo.NaoEncontrado;
                            }
                        }
                        else
                        {
                            Logger.Logger.debug(ToString(), "Parametros da unidade não definido para a GEFU: " + grupo + "/" + empresa + "/" + filial + "/" + unidade, null);
                            erros.Add(new PreNotaFiscalSimplesErro(("Parametros da unidade não definido para a GEFU: " + grupo + "/" + empresa + "/" + filial + "/" + unidade).ToString(), id, 1, 99));
                            statusImportacao = Status.ComErro;
                            PreNotaFiscalSimples preNota = doc;
                            preNota.ErroImportacao = preNota.ErroImportacao + "Parametros da unidade não definido para a GEFU: " + grupo + "/" + empresa + "/" + filial + "/" + unidade + ";";
                            retorno.situacaoArquivo = SituacaoArquivo.NaoEncontrado;
                        }

                        // The vehicle is read again only when the plate changes; the checks and the
                        // driver, fleet type, location and owner fields below are done for every
                        // document.
                        if (veiculo == null || veiculo?.placa != doc.veiculo)
                        {
                            // The lookup runs even when doc.veiculo is null; the null plate is
                            // reported by the next check, not here.
                            veiculo = repVeiculo.get(doc.veiculo);
                        }
                        // A plate missing from the file is checked before an unknown plate, so a
                        // document gets only one of these two errors.
                        if (doc.veiculo == null)
                        {
                            Logger.Logger.debug(ToString(), "Veiculo não localizado no arquivo", null);
                            erros.Add(new PreNotaFiscalSimplesErro("Veiculo não localizado no arquivo", id, 1, 99));
                            statusImportacao = Status.ComErro;
                            doc.ErroImportacao += "Veiculo não localizado no arquivo;";
                            retorno.situacaoArquivo = SituacaoArquivo.NaoEncontrado;
                        }
                        else if (veiculo == null)
                        {
                            Logger.Logger.debug(ToString(), "Veiculo não cadastrado no sistema", null);
                            erros.Add(new PreNotaFiscalSimplesErro("Veiculo não cadastrado no sistema", id, 1, 99));
                            statusImportacao = Status.ComErro;
                            doc.ErroImportacao += "Veiculo não cadastrado no sistema;";
                            retorno.situacaoArquivo = SituacaoArquivo.NaoEncontrado;
                        }
                        else
                        {
                            // The vehicle-type cost-centre row found here is used only when
                            // utilizarCentroCustoEdiCtf is 3, including the mode 4 fallback.
                            tipoVeiculoCentroCusto = repTipoVeiculoCentroCusto.getWhere(x => x.tipoVeiculo_id == veiculo.tipoveiculo && x.empresalocado == veiculo.empresalocado && x.filialLocado == veiculo.filiallocado && veiculo.unidadelocado == veiculo.unidadelocado).FirstOrDefault();

                            // Stays empty unless the company parameters exist and buscarMotorista
                            // is 1 (from the vehicle-driver link) or 2 (from manifests on the
                            // emission date).
                            var motorista = "";

                            if (empresaParametro != null)
                            {
                                if (empresaParametro.buscarMotorista == 1)
                                {
                                    motorista = repVeiculoMotorista.buscaMotorista(grupo, empresa, doc.veiculo);
                                }
                                else if (empresaParametro.buscarMotorista == 2)
                                {
                                    motorista = repManifesto.buscarMotorista(grupo, empresa, doc.veiculo, (DateTime)doc.DtEmissao);
                                }
                            }

                            doc.motorista = motorista;
                            // Fleet type, location and owner fields are copied from the vehicle
                            // record, not from the file, and only when the vehicle was found.
                            doc.tipoFrota = veiculo.tipofrota;
                            doc.empresalocado = veiculo.empresalocado;
                            doc.filialLocado = veiculo.filiallocado;
                            doc.unidadeLocado = veiculo.unidadelocado;
                            doc.cnpjCpfCodigoVeiculo = veiculo.proprietario;
                            doc.filialproprietaria = veiculo.filial;
                        }

                        // Cost-centre mode from the company parameters: 2 takes it from the
                        // vehicle, 3 from the vehicle-type row, 4 from the trajectory of the
                        // vehicle's last segment, and any other value from the link's toll cost
                        // centre. If the lookup source is null, the result stays null.
                        int? centroCustoID = null;

                        if (empresaParametro != null)
                        {
                            if (empresaParametro.utilizarCentroCustoEdiCtf == 2)
                            {
                                centroCustoID = veiculo?.centrocusto;
                            }
                            else if (empresaParametro.utilizarCentroCustoEdiCtf == 3)
                            {
                                centroCustoID = tipoVeiculoCentroCusto?.centroCusto_id;
                            }
                            else if (empresaParametro.utilizarCentroCustoEdiCtf == 4)
                            {
                                try
                                {
                                    // If veiculo is null here, reading veiculo.placa throws. That
                                    // exception, like any failure in the two trajectory lookups,
                                    // is handled by the catch below rather than the outer one, so
                                    // the batch continues.
                                    var ultimoTrecho = repTrajeto.buscaUltimoVeiculo(grupo, empresa, filial, unidade, veiculo.placa, (DateTime)doc.DtEmissao);
                                    Trajeto where = new Trajeto()
                                    {
                                        grupo_id = grupo,
                                        empresa = empresa,
                                        codigo = ultimoTrecho.trajeto
                                    };

                                    var trajeto = repTrajeto.buscar(where);

                                    // A trajectory without a cost centre yields 0 rather than
                                    // null. So item.centroCusto is then 0, and for CTF it does not
                                    // fall back to the product grouping's value.
                                    centroCustoID = trajeto.centroCusto != null ? trajeto.centroCusto : 0;
                                }
                                catch (Exception ex)
                                {
                                    // The failure is only logged. The document is not marked
                                    // ComErro, and a cost centre is chosen from the branches
                                    // below, where the setting is still 4 and so falls to the last
                                    // branch.
                                    Logger.Logger.error(ToString(), ex);

                                    if (empresaParametro.utilizarCentroCustoEdiCtf == 2)
                                    {
                                        centroCustoID = veiculo?.centrocusto;
                                    }
                                    else if (empresaParametro.utilizarCentroCustoEdiCtf == 3)
                                    {
                                        centroCustoID = tipoVeiculoCentroCusto?.centroCusto_id;
                                    }
                                    else
                                    {
                                        centroCustoID = cadastroVinculoParametroTipoDocumento?.centroCustoImportacaoPedagio;
                                    }
                                }
                            }
                            else
                            {
                                centroCustoID = cadastroVinculoParametroTipoDocumento?.centroCustoImportacaoPedagio;
                            }
                        }
                        else
                        {
                            Logger.Logger.debug(ToString(), "Parametros da empresa não informados para o GE: " + grupo + "/" + empresa, null);
                            erros.Add(new PreNotaFiscalSimplesErro("Parametros da empresa não informados para o GE: " + grupo + "/" + empresa, id, 1, 99));
                            statusImportacao = Status.ComErro;
                            PreNotaFiscalSimples preNota = doc;
                            preNota.ErroImportacao = preNota.ErroImportacao + "Parametros da empresa não informados para o GE: " + grupo + "/" + empresa + "; ";
                            retorno.situacaoArquivo = SituacaoArquivo.NaoEncontrado;
                        }

                        // The type set here comes from the caller's import type, not from the
                        // document. For a type other than Pedagio or CTF, doc.tipo keeps whatever
                        // value it arrived with and the item gets no product.
                        if (tipoimportacao == Model.Enums.EdiImportacao.TipoImportacao.Pedagio)
                        {
                            doc.tipo = TipoNotaFiscalSimples.Pedagio;

                            if (cadastroVinculoParametroTipoDocumento != null)
                            {
                                // Toll items take all product fields from the supplier link. When
                                // the link is null, none are set and no product error is added,
                                // since the missing link was already reported.
                                item.produto = cadastroVinculoParametroTipoDocumento.produtoPadraoImportacaoPedagio;
                                item.grupoProduto = cadastroVinculoParametroTipoDocumento.grupoProdutoPadraoImportacaoPedagio;
                                item.subGrupoProduto = cadastroVinculoParametroTipoDocumento.subGrupoProdutoPadraoImportacaoPedagio;
                                item.basePara = cadastroVinculoParametroTipoDocumento.baseParaImportacaoPedagio;
                                item.reduzido = cadastroVinculoParametroTipoDocumento.reduzidoImportacaoPedagio;

                                if (!string.IsNullOrEmpty(cadastroVinculoParametroTipoDocumento.produtoPadraoImportacaoPedagio))
                                {
                                    produtoCombustivel = repProdutoRepositorio.get(grupo, empresa, cadastroVinculoParametroTipoDocumento.produtoPadraoImportacaoPedagio);
                                    // A product code that does not resolve gives fuel type 0
                                    // without an error.
                                    item.tipoCombustivel = produtoCombustivel != null ? produtoCombustivel.tipoCombustivel : 0;
                                }
                                else
                                {
                                    Logger.Logger.debug(ToString(), "Produto padrão da importação de pedágio não informado", null);
                                    erros.Add(new PreNotaFiscalSimplesErro("Produto padrão da importação de pedágio não informado", id, 1, 99));
                                    statusImportacao = Status.ComErro;
                                    doc.ErroImportacao += "Produto padrão da importação de pedágio não informado;";
                                    retorno.situacaoArquivo = SituacaoArquivo.NaoEncontrado;
                                }
                            }
                        }
                        else if (tipoimportacao == Model.Enums.EdiImportacao.TipoImportacao.CTF)
                        {
                            doc.tipo = TipoNotaFiscalSimples.Combustivel;

                            // For CTF there is no fallback to cnpjCpfCodigo, so a missing supplier
                            // is an error here. The product lookup still runs with the null
                            // supplier.
                            if (doc.fornecedor == null)
                            {
                                Logger.Logger.debug(ToString(), "Fornecedor não localizado no arquivo ", null);
                                erros.Add(new PreNotaFiscalSimplesErro("Fornecedor não localizado no arquivo ", id, 1, 99));
                                statusImportacao = Status.ComErro;
                                doc.ErroImportacao += "Fornecedor não localizado no arquivo;";
                                retorno.situacaoArquivo = SituacaoArquivo.NaoEncontrado;
                            }

                            // Maps the file's fuel type to a product through the supplier's
                            // product mapping. The grouping fields are filled only when both the
                            // product and its grouping are found.
                            item.produto = repProdutoCliforFornecedor.buscaProdutoPorProdutoOrigem(grupo, empresa, doc.tipoCombustivel, doc.fornecedor);

                            if (item.produto != null)
                            {
                                var agrupamento = repProdutoAgrupamentoRepositorio.buscaDadosProduto(grupo, empresa, item.produto);

                                if (agrupamento != null)
                                {
                                    item.grupoProduto = agrupamento.grupoProduto_id;
                                    item.subGrupoProduto = agrupamento.subGrupo_id;
                                    item.reduzido = agrupamento.reduzido_id;
                                    // The grouping's cost centre is kept when centroCustoID is
                                    // null.
                                    item.centroCusto = centroCustoID != null ? centroCustoID : agrupamento.centroCusto_id;
                                    item.basePara = agrupamento.basePara;
                                }
                            }
                            else
                            {
                                Logger.Logger.debug(ToString(), "Produto padrão da importação não informado", null);
                                erros.Add(new PreNotaFiscalSimplesErro("Produto padrão da importação não informado", id, 1, 99));
                                statusImportacao = Status.ComErro;
                                doc.ErroImportacao += "Produto padrão da importação não informado;";
                                retorno.situacaoArquivo = SituacaoArquivo.NaoEncontrado;
                            }
                        }


                        Logger.Logger.debug(ToString(), "Grava Dados Da Pre Nota Fiscal", null);

                        // Entry date is today at midnight, in contrast to dtinc, which keeps the
                        // time.
                        doc.dtEntrada = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        // The whole value is payable, with a discount of 0 and moedaUtilizada 1.
                        doc.valorApagar = doc.valorTotal;
                        doc.moedaUtilizada = 1;
                        doc.valorDesconto = 0;
                        // Written last so it reflects every check above, including those after the
                        // earlier failures.
                        doc.status = statusImportacao;
                        // Null or non-positive quantities become 1. For example, 0 gives 1 and
                        // 42.5 stays 42.5. A null value fails the > 0 test before the null test is
                        // reached.
                        doc.quantidadeTotalCombustivel = doc.quantidadeTotalCombustivel > 0 && doc.quantidadeTotalCombustivel != null ? doc.quantidadeTotalCombustivel : quantidade;
                        // With no supplier link, the payment form from the file is kept.
                        doc.formaPagamento = cadastroVinculoParametroTipoDocumento != null ? cadastroVinculoParametroTipoDocumento.formaPagamento1 : doc.formaPagamento;

                        Logger.Logger.debug(ToString(), "Grava Dados Da Pre Nota Fiscal no banco de dados", null);
                        // The header is inserted before the item and the errors, which refer to
                        // its id.
                        repPreNotaFiscalSimples.insert(doc);

                        Logger.Logger.debug(ToString(), "Grava Dados Da Pre Nota Fiscal Item", null);

                        // Header keys set from the parameters earlier in this iteration are copied
                        // so the item sits under the same group, company, branch and unit.
                        item.grupo = (Int32)doc.Grupo;
                        item.empresa = (Int32)doc.Empresa;
                        item.filial = (Int32)doc.Filial;
                        item.unidade = (Int32)doc.Unidade;
                        item.diferenciadorSequencia = (Int32)doc.DiferenciadorNumeroSequencia;
                        // Each pre-invoice gets exactly one item, always numbered 1.
                        item.sequenciaItem = 1;
                        item.dtinc = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        item.idNota_id = doc.id;
                        // When centroCustoID is null, the item keeps any cost centre already set,
                        // which for CTF is the product grouping's. For toll items it stays null.
                        item.centroCusto = centroCustoID != null ? centroCustoID : item.centroCusto;
                        item.complementoDescricaoProduto = doc.complementoDescricaoProduto;
                        item.quantidade = doc.quantidadeTotalCombustivel > 0 && doc.quantidadeTotalCombustivel != null ? doc.quantidadeTotalCombustivel : quantidade;
                        // A unit value of 0 is replaced by the total. For example, a 12.40 toll
                        // with no unit value and quantity 1 gets unit 12.40, so unit times
                        // quantity matches the total.
                        item.valorUnitario = doc.valorUnitario == 0 ? doc.valorTotal : doc.valorUnitario;
                        item.valorTotal = doc.valorTotal;
                        item.valorDesconto = 0;

                        Logger.Logger.debug(ToString(), "Grava Dados Da Pre Nota Fiscal Item no banco de dados", null);
                        repPreNotaFiscalSimplesItem.insert(item);

                        // Situacao and dTProcessado are set after the insert, on the object that
                        // goes into the returned list.
                        doc.Situacao = Model.Enums.SituacaoDocumento.Normal;
                        doc.dTProcessado = DateTime.Now;
                        retorno.documento.Add(doc);
                        // Called for every inserted document, including those with an empty error
                        // list.
                        repPreNotaFiscalSimplesErros.inserir(erros);
                    }
                    else
                    {
                        // The already imported pre-invoice is returned instead of the one read
                        // from the file. It is marked Atualizado and Cancelado 2 and is not
                        // inserted again; it is detached first, so the marks are not saved to
                        // the stored row.
                        var notaDuplicada = repPreNotaFiscalSimples.verificaNotaImportada(doc.fornecedor, doc.NumeroSequencia, (DateTime)doc.DtEmissao, doc.veiculo);
                        // Detaching stops the context from tracking this entity, so the changes to
                        // Situacao, ErroImportacao, Cancelado and CnpjCpfCodigoEmissor that follow
                        // are not written back by this transaction.
                        trx.getContext().Entry(notaDuplicada).State = System.Data.Entity.EntityState.Detached;
                        notaDuplicada.Situacao = Model.Enums.SituacaoDocumento.Atualizado;
                        // This message uses the caller's cnpjCpfCodigo, not the stored note's
                        // supplier.
                        Logger.Logger.debug(ToString(), "Nota número: " + notaDuplicada.NumeroSequencia.ToString() + " Fornecedor: " + cnpjCpfCodigo + " Placa :" + notaDuplicada.veiculo + " Data de emissão" + notaDuplicada.DtEmissao.ToString() + " já importada", null);
                        PreNotaFiscalSimples preNota = notaDuplicada;
                        preNota.ErroImportacao = preNota.ErroImportacao + "Nota número: " + notaDuplicada.NumeroSequencia.ToString() + " Fornecedor: " + cnpjCpfCodigo + " Placa :" + notaDuplicada.veiculo + " Data de emissão" + notaDuplicada.DtEmissao.ToString() + " já importada";
                        notaDuplicada.Cancelado = 2;
                        notaDuplicada.CnpjCpfCodigoEmissor = notaDuplicada.fornecedor;
                        retorno.documento.Add(notaDuplicada);
                    }
                }

                if (retorno.situacaoArquivo == SituacaoArquivo.Incluido)
                {
                    retorno.situacaoArquivo = SituacaoArquivo.ComErros;
                }

                // Called once, after every document has been handled, with the identifier shared
                // by all rows inserted in this run.
                repPreNotaFiscalSimples.finalizaImportacao(DateTime.Now, identificadorImportacao);
            }
            catch (Exception ex)
            {
                // Any exception inside the loop or during finalizaImportacao ends the batch. The
                // rows already inserted under this run's identifier are removed, and the caller
                // gets NaoIncluido with the handled message, with the documento list as filled so
                // far.
                repPreNotaFiscalSimples.deleta(identificadorImportacao);
                Logger.Logger.error(ToString(), ex);
                retorno.situacaoArquivo = SituacaoArquivo.NaoIncluido;
                retorno.erroImportacao = ExcesaoTrataMensagem.trataException(ex);
            }

            return retorno;
        } 
        
        /// <summary>
        /// Selection keys are status Aprovado and executandoImportacao 2; importa itself writes
        /// executandoImportacao 1. The rows are processed in insertion order by dtinc.
        /// </summary>
        public void processa()
        {
            // Built without a transaction argument, unlike the repositories in importa.
            PreNotaFiscalSimplesRepositorio repPreNota = new PreNotaFiscalSimplesRepositorio();
            var listaPreNota = repPreNota.getWhere(x=>((int?)x.status == (int)Status.Aprovado && x.executandoImportacao == 2)).OrderBy(x=>x.dtinc).ToList();
            foreach (var importacao in listaPreNota)
            {
                try
                {
                  // Each note goes through a new repository instance. A failure is logged and the
                  // loop moves on to the next note, so one bad note does not stop the rest.
                  new PreNotaFiscalSimplesRepositorio().fncProcessaNotaSimples(importacao);
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(ToString(), ex);
                }
            }
        }
    }
}
