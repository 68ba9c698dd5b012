/*
 * Turns accounts-payable rows from the Conhecimento repository into invoice XML documents, one per
 * Pk_Documento group, and records each kept file as an export lot. GerarXmlAP drives the flow: it
 * loads rows with GetDadosFncAP, builds an InvoiceAP header from the first row of a group and one
 * line per row, then rewrites namespace prefixes in the serialized text. It validates the object
 * with ValidaXmlAP. Depending on the error mode, GravarLoteAP then creates a lot through Apoio,
 * fills a register with PreencheRegistroAP and logs any validation entries against that lot. A
 * nonzero lot number coming back from GravarLoteAP makes GerarXmlAP embed an error notice in the
 * returned XML.
 */
namespace BLL.KN
{
    #region

    using DAL;
    using DAL.Repositorio;

    using Model;
    using Model.Exportacao.AconKN;
    using Model.FuncaoSchema;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ModelExportacao = Model.Exportacao;
    using System.IO;
    using System.Xml;

    using Util;
    using System.Data;
    using System.Data.SqlClient;

    #endregion

    /// <summary>
    /// Has no fields, and each call creates its own repository and Apoio instances, so separate
    /// calls share no state.
    /// </summary>
    public class ProcessamentoAP
    {
        /// <summary>
        /// Passes the filter arguments unchanged to the repository's ExportaRegistroAP154 query and
        /// returns its list as is. The repository is disposed as soon as the query returns.
        /// </summary>
        public List<ExportaRegistroAP154> GetDadosFncAP(int pGrupo, int pEmpresa, int pFilial, int pTipoDocumento, int pNumeroDocumento, DateTime pDataInicial, DateTime pDataFinal)
        {
            // A failed query is logged and rethrown, so it is not taken for a period without data.
            List<ExportaRegistroAP154> lstExporta = null;
            try
            {
                using(DAL.Repositorio.Conhecimento cteRepositorio = new DAL.Repositorio.Conhecimento())
                {
                    lstExporta = cteRepositorio.ExportaRegistroAP154(pGrupo, pEmpresa, pFilial, pTipoDocumento, pNumeroDocumento, pDataInicial, pDataFinal);
                }
            }
            catch(Exception e)
            {
                // The class does not override ToString, so this yields the type name and tags the
                // log entry with the class.
                Logger.Logger.error(ToString(), e);
                throw;
            }

            return lstExporta;
        }

        /// <summary>
        /// Builds one invoice XML per distinct Pk_Documento, in the order the documents first
        /// appear. The result is empty when the query returned nothing.
        /// </summary>
        public List<Model.Exportacao.AconKN.DadosXmlExportacao> GerarXmlAP(int pGrupo, int pEmpresa, int pFilial, int pTipoDocumento, int pNumeroDocumento, DateTime pDataInicial, DateTime pDataFinal, Model.TipoExportacao pTipoExportacao, string pCaminhoPastaFtp, Model.Enums.Ambiente pAmbiente, Model.Enums.GerarComErro pGerarComErro)
        {
            List<ExportaRegistroAP154> LstExportaRegistro = null;
            InvoiceAP Invoice = null;
            List<DadosXmlExportacao> LstXml = new List<DadosXmlExportacao>();
            DadosXmlExportacao xml = new DadosXmlExportacao();
            // One list instance is reused for every invoice. Each document's Invoice.InvoiceLine
            // points at it, and it is cleared when the next document starts, so serializing and
            // validating an invoice must finish before the loop moves on.
            List<InvoiceLineAP> lstInvoiceLineApTemp = new List<InvoiceLineAP>();

            LstExportaRegistro = GetDadosFncAP(pGrupo, pEmpresa, pFilial, pTipoDocumento, pNumeroDocumento, pDataInicial, pDataFinal);

            // A null list builds nothing, and an empty list is returned.
            if(LstExportaRegistro != null)
            {
                // Captured once, so every file name in this call derives from the same base time
                // plus a per-document offset in seconds.
                DateTime dataBase = DateTime.Now;
                // Offset in seconds added to the base time. With the base time at 10:15:58, the
                // third document (acrescimo 2) gets a name ending in 101600.
                int acrescimo = 0;
                string _NomeArquivo;
                int CountInvoiceLine = 0;

                // Groups by the value of Pk_Documento. ToList fixes the group order before the
                // body runs.
                foreach(var lstPKdocumento in LstExportaRegistro.GroupBy(dado => new { dado.Pk_Documento }).ToList())
                {
                    // Rescans the full list for this key, giving the group's rows in list order.
                    // The query is deferred and is enumerated again by the line loop below.
                    IEnumerable<ExportaRegistroAP154> XmlSingular = LstExportaRegistro.Where(a => a.Pk_Documento == lstPKdocumento.Key.Pk_Documento);

                    // Only the first row of each document feeds the header, because the break at
                    // the end leaves this loop after one pass. The nested loop still visits every
                    // row.
                    foreach(ExportaRegistroAP154 exportaRegistroAp in XmlSingular)
                    {
                        lstInvoiceLineApTemp.Clear();
                        CountInvoiceLine = 0;
                        // yyMMddHHmmss gives a 12-digit timestamp that forms the middle of the
                        // file name.
                        _NomeArquivo = dataBase.AddSeconds(acrescimo).ToString("yyMMddHHmmss");

                        Invoice = new InvoiceAP();

                        Invoice.UBLExtensions = new UBLExtensionsAP();
                        Invoice.UBLExtensions.UBLExtension = new UBLExtensionAP();
                        Invoice.UBLExtensions.UBLExtension.ExtensionContentAP = new ExtensionContentAP();
                        // CompanyCode gets a BR prefix, so the 4-character rule in validation
                        // means CompanyCodeXml must be 2 characters: 01 becomes BR01 and passes,
                        // while 1 becomes BR1 and fails.
                        Invoice.UBLExtensions.UBLExtension.ExtensionContentAP.ApInvoiceHeaderInfo = new ApInvoiceHeaderInfo
                        {
                            CompanyCode = "BR" + exportaRegistroAp.CompanyCodeXml,
                            GeneratedFrom = "AVAAP",
                            AccountCode = exportaRegistroAp.AccountCode
                        }; 
                        Invoice.ID = exportaRegistroAp.ItemNo;
                        Invoice.IssueDate = exportaRegistroAp.ItemDateXml;
                        Invoice.InvoiceTypeCode = exportaRegistroAp.ItemType;
                        Invoice.DocumentCurrencyCode = exportaRegistroAp.ItemCurrencyCode;
                        Invoice.AccountingSupplierParty = " ";
                        Invoice.AccountingCustomerParty = " ";

                        // The tax-exclusive and tax-inclusive totals are fixed at 0.00, while the
                        // payable and rounding amounts both carry the first row's LCYAmountTot as
                        // text.
                        Invoice.LegalMonetaryTotal = new LegalMonetaryTotalAP();

                        Invoice.LegalMonetaryTotal.TaxExclusiveAmount = new TaxExclusiveAmount
                        {
                            currencyID = "BRL",
                            Valor = "0.00"
                        };
                        Invoice.LegalMonetaryTotal.TaxInclusiveAmount = new TaxInclusiveAmount
                        {
                            currencyID = "BRL",
                            Valor = "0.00"
                        };
                        Invoice.LegalMonetaryTotal.PayableRoundingAmount = new PayableRoundingAmount
                        {
                            currencyID = "BRL",
                            Valor = exportaRegistroAp.LCYAmountTot
                        };
                        Invoice.LegalMonetaryTotal.PayableAmount = new PayableAmount
                        {
                            currencyID = "BRL",
                            Valor = exportaRegistroAp.LCYAmountTot
                        };

                        // Each row of the document becomes one line, numbered from 1, so a
                        // document with three rows yields line IDs 1, 2 and 3.
                        foreach(var exportaRegistroApLinha in XmlSingular)
                        {
                            CountInvoiceLine = CountInvoiceLine + 1;

                            InvoiceLineAP lineAP = new InvoiceLineAP();
                            lineAP.ID = CountInvoiceLine.ToString();
                            lineAP.Note = exportaRegistroApLinha.Reference;
                            lineAP.InvoicedQuantity = new InvoicedQuantity
                            {
                                unitCode = "EA",
                                Valor = "1"
                            };
                            lineAP.LineExtensionAmount = new LineExtensionAmount
                            {
                                currencyID = "BRL",
                                Valor = exportaRegistroApLinha.LCYAmount
                            };
                            lineAP.AccountingCost = exportaRegistroApLinha.ChargeCode;

                            // A document reference is attached only when the row has a FileNo, and
                            // its ID is then that FileNo.
                            if(!string.IsNullOrEmpty(exportaRegistroApLinha.FileNo))
                            {
                                lineAP.DocumentReference = new DocumentReferenceAP
                                {
                                    ID = exportaRegistroApLinha.FileNo,
                                    DocumentTypeCode = "File ID"
                                };
                            }

                            // The alternative price is written only when the row has an amount,
                            // whereas LineExtensionAmount above carries the same value in every
                            // case.
                            if (!string.IsNullOrEmpty(exportaRegistroApLinha.LCYAmount))
                            {
                                lineAP.PricingReference = new PricingReference();
                                lineAP.PricingReference.AlternativeConditionPrice = new AlternativeConditionPrice
                                {
                                    PriceAmount = new PriceAmount
                                    {
                                        currencyID = "BRL",
                                        Valor = exportaRegistroApLinha.LCYAmount
                                    }
                                };
                            }

                            // Line taxes and the unit price are fixed zero amounts; only the line
                            // extension and the alternative price vary per row.
                            lineAP.TaxTotal = new TaxTotalAP();
                            lineAP.TaxTotal.TaxAmount = new TaxAmount
                            {
                                currencyID = "BRL",
                                Valor = "0.00"
                            };
                            lineAP.TaxTotal.RoundingAmount = new RoundingAmount
                            {
                                currencyID = "BRL",
                                Valor = "0.00"
                            };

                            lineAP.TaxTotal.TaxSubtotal = new TaxSubtotalAP();
                            lineAP.TaxTotal.TaxSubtotal.TaxAmount = new TaxAmountAP
                            {
                                currencyID = "BRL",
                                Valor = "0.00"
                            };
                            lineAP.TaxTotal.TaxSubtotal.TaxCategory = new TaxCategoryAP
                            {
                                Name = "1",
                                Percent = "0",
                                TaxScheme = ""
                            };

                            // ValidaXmlAP requires this name, so an empty TrafficReference
                            // produces a validation entry for the line.
                            lineAP.Item = new Item
                            {
                                Name = exportaRegistroApLinha.TrafficReference
                            };

                            lineAP.Price = new PriceAP();
                            lineAP.Price.PriceAmount = new PriceAmountAP
                            {
                                currencyID = "BRL",
                                Valor = "0.00"
                            };

                            lstInvoiceLineApTemp.Add(lineAP);
                        }

                        Invoice.InvoiceLine = new List<InvoiceLineAP>();

                        // The invoice holds a reference to the shared list, not a copy of it.
                        Invoice.InvoiceLine = lstInvoiceLineApTemp;

                        // The serialized document is then edited as text before it is used.
                        XmlDocument xmlRetorno = Serializacao.Serialize(Invoice);
                        string xmlString = xmlRetorno.InnerXml;

                        // String.Replace changes every occurrence of ?>, so this targets the XML
                        // declaration as long as no other processing instruction appears.
                        xmlString = xmlString.Replace("?>", " standalone=\"yes\"?>");
                        // The xsd and xsi namespace declarations are removed when present.
                        xmlString = xmlString.Replace("xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", "");
                        xmlString = xmlString.Replace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", "");

                        // The Invoice start and end tags get the ns5 prefix by plain substring
                        // replacement.
                        xmlString = xmlString.Replace("<Invoice", "<ns5:Invoice");
                        xmlString = xmlString.Replace("</Invoice", "</ns5:Invoice");

                        // The header-info elements lose their ns2 prefix.
                        xmlString = xmlString.Replace("ns2:CompanyCode", "CompanyCode");
                        xmlString = xmlString.Replace("ns2:ApInvoiceHeaderInfo", "ApInvoiceHeaderInfo");
                        xmlString = xmlString.Replace("ns2:CompanyCode", "CompanyCode");
                        xmlString = xmlString.Replace("ns2:GeneratedFrom", "GeneratedFrom");
                        xmlString = xmlString.Replace("ns2:AccountCode", "AccountCode");

                        // Amount elements move from the ns3 prefix to ns4.
                        xmlString = xmlString.Replace("ns3:TaxAmount", "ns4:TaxAmount");
                        xmlString = xmlString.Replace("ns3:RoundingAmount", "ns4:RoundingAmount");
                        xmlString = xmlString.Replace("ns3:PriceAmount", "ns4:PriceAmount");

                        // Reparsing rebuilds the document from the edited text. LoadXml throws
                        // XmlException if the edits leave it malformed, for example with an
                        // undeclared prefix.
                        xmlRetorno.LoadXml(xmlString);

                        xml = new DadosXmlExportacao();

                        // Each key falls back from the level-2 field to level 1 and then to the
                        // base field, taking the first whose text is non-empty, and uses 0 if all
                        // are empty. An empty GrupoDocumento2 with a GrupoDocumento1 of 5 gives 5.
                        // A Nullable without a value prints as an empty string, so such a value is
                        // skipped.
                        var _grupo = !string.IsNullOrEmpty(exportaRegistroAp.GrupoDocumento2.ToString()) ? exportaRegistroAp.GrupoDocumento2.ToString() :
                                     !string.IsNullOrEmpty(exportaRegistroAp.GrupoDocumento1.ToString()) ? exportaRegistroAp.GrupoDocumento1.ToString() :
                                     !string.IsNullOrEmpty(exportaRegistroAp.GrupoDocumento.ToString()) ? exportaRegistroAp.GrupoDocumento.ToString() : "0";

                        var _empresa = !string.IsNullOrEmpty(exportaRegistroAp.EmpresaDocumento2.ToString()) ? exportaRegistroAp.EmpresaDocumento2.ToString() :
                                       !string.IsNullOrEmpty(exportaRegistroAp.EmpresaDocumento1.ToString()) ? exportaRegistroAp.EmpresaDocumento1.ToString() :
                                       !string.IsNullOrEmpty(exportaRegistroAp.EmpresaDocumento.ToString()) ? exportaRegistroAp.EmpresaDocumento.ToString() : "0";

                        var _filial = !string.IsNullOrEmpty(exportaRegistroAp.FilialDocumento2.ToString()) ? exportaRegistroAp.FilialDocumento2.ToString() :
                                      !string.IsNullOrEmpty(exportaRegistroAp.FilialDocumento1.ToString()) ? exportaRegistroAp.FilialDocumento1.ToString() :
                                      !string.IsNullOrEmpty(exportaRegistroAp.FilialDocumento.ToString()) ? exportaRegistroAp.FilialDocumento.ToString() : "0";

                        var _unidade = !string.IsNullOrEmpty(exportaRegistroAp.UnidadeDocumento2.ToString()) ? exportaRegistroAp.UnidadeDocumento2.ToString() :
                                       !string.IsNullOrEmpty(exportaRegistroAp.UnidadeDocumento1.ToString()) ? exportaRegistroAp.UnidadeDocumento1.ToString() :
                                       !string.IsNullOrEmpty(exportaRegistroAp.UnidadeDocumento.ToString()) ? exportaRegistroAp.UnidadeDocumento.ToString() : "0";

                        // int.Parse throws FormatException if the chosen text is not an integer,
                        // which aborts the whole call.
                        xml.Grupo = int.Parse(_grupo);
                        xml.Empresa = int.Parse(_empresa);
                        xml.Filial = int.Parse(_filial);
                        xml.Unidade = int.Parse(_unidade);

                        // TipoDocumento must hold a value here; reading Value on an empty one
                        // throws and aborts the call.
                        xml.TipoDocumento = exportaRegistroAp.TipoDocumento.Value;
                        // Names follow AVAAP_, then the 12-digit timestamp, then an underscore and
                        // the invoice ID with an .xml extension.
                        xml.NomeArquivo = "AVAAP_" + _NomeArquivo + "_" + exportaRegistroAp.ItemNo + ".xml";
                        xml.Xml = xmlRetorno;

                        #region PRE-VALIDAÇÃO

                        // Validation runs on the Invoice object, not on the edited XML. Its list
                        // mixes Erro and Aviso entries.
                        List<LogErro> lstErro = ValidaXmlAP(Invoice, exportaRegistroAp.MensagemComplemento, exportaRegistroAp.PossuiLoteAccrual);

                        #endregion

                        #region GRAVAÇÃO XML

                        // Normal mode always records and returns the file. NaoGerarComErro does so
                        // only when the list is empty, and any other mode does neither. The count
                        // includes Aviso entries, so a missing accrual lot alone withholds the
                        // file in NaoGerarComErro mode.
                        if(pGerarComErro == Model.Enums.GerarComErro.Normal || (pGerarComErro == Model.Enums.GerarComErro.NaoGerarComErro && lstErro.Count() == 0))
                        {
                            xml.SequenciaLog = GravarLoteAP(
                                xml.Grupo, xml.Empresa, xml.Filial, xml.Unidade,
                                pTipoExportacao, pCaminhoPastaFtp, xml.NomeArquivo, exportaRegistroAp, lstErro, pAmbiente);

                            // A nonzero value is the lot number that is returned when entries were
                            // logged. The file is still returned, carrying a notice that names the
                            // lot, so lot 42 yields a comment pointing to lote 42.
                            if(xml.SequenciaLog != 0)
                            {
                                xmlString = xmlRetorno.InnerXml;

                                // The notice comment is placed on a new line right after the XML
                                // declaration.
                                xmlString = xmlString.Replace("?>", "?>" + Environment.NewLine + $@"<!-- ********** OCORRERAM ERROS DURANTE A GERACAO DO ARQUIVO. CONSULTE O LOTE {xml.SequenciaLog} NO RELATORIO DE LOGS ********** -->");

                                xmlRetorno.LoadXml(xmlString);

                                xml.Xml = xmlRetorno;
                            }

                            LstXml.Add(xml);
                        }

                        #endregion

                        // Sits outside the mode check, so withheld documents still use up one
                        // second of the naming offset.
                        acrescimo++;

                        // Without this break, each row would produce a full invoice with the same
                        // lines and its own file name.
                        break;
                    }
                }
            }

            // Holds only the documents kept by the mode check, in group order.
            return LstXml;
        }

        /// <summary>
        /// Always creates a lot through Apoio, flagged by whether the list has any entries. It
        /// saves the register only in the Normal environment with an empty list. Returns 0 when the
        /// list is empty and the lot's sequence otherwise, and GerarXmlAP uses that value to decide
        /// on the error notice.
        /// </summary>
        public int GravarLoteAP(int pGrupo, int pEmpresa, int pFilial, int pUnidade, Model.TipoExportacao pTipoGeracao, string pDiretorioFtp, string pNomeArquivo, ExportaRegistroAP154 pAPInterface, List<LogErro> pErros, Model.Enums.Ambiente pAmbiente, int pUsuarioInclusao = 1)
        {
            int CodigoRetorno = 0;

            // Every entry counts, Aviso warnings included.
            bool ExisteErro = pErros.Count() > 0;

            Apoio cApoio = new Apoio();

            // The constant 719 passed here is the same value that PreencheRegistroAP stores as
            // EdiExportacao.
            Model.LoteExportacaoEdi lote = cApoio.GravarLote(pGrupo, pEmpresa, pFilial, pUnidade, (int)pTipoGeracao, pDiretorioFtp, pNomeArquivo, pUsuarioInclusao, ExisteErro, 719);

            // The register is built even when it will not be saved, so an issue date that cannot
            // be converted throws here after the lot already exists.
            Model.Exportacao.AconKN.RegistroEdi registroINV = PreencheRegistroAP(pGrupo, pEmpresa, lote.sequencia, pAPInterface);

            // Any other environment writes the lot but never the register.
            if(pAmbiente == Model.Enums.Ambiente.Normal && !ExisteErro)
            {
                cApoio.GravarLoteRegistro(pGrupo, pEmpresa, pFilial, pUnidade, registroINV);
            }

            if(ExisteErro)
            {
                // Entries are logged against the lot just created, together with the row's
                // MensagemComplemento.
                cApoio.GerarLogErro(pGrupo, pEmpresa, pFilial, (int)lote.sequencia, pErros, null, 0, null,pAPInterface.MensagemComplemento);
            }

            if(ExisteErro)
            {
                CodigoRetorno = (int)lote.sequencia;
            }

            return CodigoRetorno;
        }

        #region PRIVATE METHODS

        /// <summary>
        /// Copies the base, level-1 and level-2 document keys from the row into a single register
        /// for the lot, then adds the parsed amount, the issue date and fixed codes.
        /// </summary>
        private Model.Exportacao.AconKN.RegistroEdi PreencheRegistroAP(int pGrupo, int pEmpresa, long pSequenciaLote, ExportaRegistroAP154 pAPInterface)
        {
            Model.Exportacao.AconKN.RegistroEdi registroINV = new RegistroEdi();

            decimal valREF;
            valREF = new decimal();
            // If parsing fails, valREF stays 0. Parsing follows the invariant culture's decimal
            // separator.
            decimal.TryParse(pAPInterface.LCYAmount, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out valREF);

            // Converted with the current culture's date rules. A null text gives
            // DateTime.MinValue, and unparsable text throws FormatException.
            DateTime dtEmissao = Convert.ToDateTime(pAPInterface.ItemDateXml);

            registroINV.Grupo = pGrupo;
            registroINV.Empresa = pEmpresa;
            registroINV.Sequencia = pSequenciaLote;
            // Each lot holds a single register, numbered 1.
            registroINV.SequenciaRegistro = 1;
            registroINV.TipoDocumento = pAPInterface.TipoDocumento;
            registroINV.GrupoDocumento = pAPInterface.GrupoDocumento;
            registroINV.EmpresaDocumento = pAPInterface.EmpresaDocumento;
            registroINV.FilialDocumento = pAPInterface.FilialDocumento;
            registroINV.UnidadeDocumento = pAPInterface.UnidadeDocumento;
            registroINV.DiferenciadorNumeroDocumento = pAPInterface.DiferenciadorNumeroDocumento;
            registroINV.SerieDocumento = pAPInterface.SerieDocumento;
            registroINV.NumeroSequenciaDocumento = pAPInterface.NumeroSequenciaDocumento;
            // Observacao reuses TrafficReference, the same text that GerarXmlAP uses as each
            // line's item name.
            registroINV.Observacao = pAPInterface.TrafficReference;
            registroINV.TipoDocumento1 = pAPInterface.TipoDocumento1;
            registroINV.GrupoDocumento1 = pAPInterface.GrupoDocumento1;
            registroINV.EmpresaDocumento1 = pAPInterface.EmpresaDocumento1;
            registroINV.FilialDocumento1 = pAPInterface.FilialDocumento1;
            registroINV.UnidadeDocumento1 = pAPInterface.UnidadeDocumento1;
            registroINV.CnpjCpfCodigoEmissorDocumento1 = pAPInterface.CnpjCpfCodigoEmissorDocumento1;
            registroINV.DtEmissaoDocumento1 = pAPInterface.DtEmissaoDocumento1;
            registroINV.DiferenciadorNumeroDocumento1 = pAPInterface.DiferenciadorNumeroDocumento1;
            registroINV.SerieDocumento1 = pAPInterface.SerieDocumento1;
            registroINV.NumeroSequenciaDocumento1 = pAPInterface.NumeroSequenciaDocumento1;
            registroINV.NumeroSequenciaItem1 = pAPInterface.NumeroSequenciaItem1;
            registroINV.TipoDocumento2 = pAPInterface.TipoDocumento2;
            registroINV.GrupoDocumento2 = pAPInterface.GrupoDocumento2;
            registroINV.EmpresaDocumento2 = pAPInterface.EmpresaDocumento2;
            registroINV.FilialDocumento2 = pAPInterface.FilialDocumento2;
            registroINV.UnidadeDocumento2 = pAPInterface.UnidadeDocumento2;
            registroINV.CnpjCpfCodigoEmissorDocumento2 = pAPInterface.CnpjCpfCodigoEmissorDocumento2;
            registroINV.DtEmissaoDocumento2 = pAPInterface.DtEmissaoDocumento2;
            registroINV.DiferenciadorNumeroDocumento2 = pAPInterface.DiferenciadorNumeroDocumento2;
            registroINV.SerieDocumento2 = pAPInterface.SerieDocumento2;
            registroINV.NumeroSequenciaDocumento2 = pAPInterface.NumeroSequenciaDocumento2;
            registroINV.FileLogic = pAPInterface.FileNo;
            registroINV.AconInvoiceNumber = pAPInterface.ItemNo;
            registroINV.AconDebtorOrCreditorCode = pAPInterface.AccountCode;
            registroINV.CnpjCpfCodigoPagador = pAPInterface.CnpjCpfCodigoDocumento;
            // Stores only this row's LCYAmount, not the document total LCYAmountTot.
            registroINV.ValorReferencia = valREF;
            // From here on, the values are fixed codes written into every register.
            registroINV.CancelamentoEnviado = 2;
            registroINV.EdiExportacao = 719;
            registroINV.SituacaoEnvio = "E";
            registroINV.IdTipoIntegracao = 19;
            registroINV.DataEmissao = dtEmissao;

            return registroINV;
        }

        /// <summary>
        /// Collects entries instead of throwing. It checks header fields for presence and exact
        /// length, and checks each line's cost code and item name. Returns an empty list only when
        /// every check passes and the accrual flag is true.
        /// </summary>
        private static List<LogErro> ValidaXmlAP(InvoiceAP pXml, string pMensagemComplementar, bool pPossuiLoteAccrual)
        {
            List<LogErro> lstErro = new List<LogErro>();

            //Validações EDI PADRAO

            if(string.IsNullOrEmpty(pXml.UBLExtensions.UBLExtension.ExtensionContentAP.ApInvoiceHeaderInfo.CompanyCode))
            {
                lstErro.Add(new LogErro { Mensagem = "Invoice.UBLExtension.UBLExtension.ExtensionContent.ApInvoiceHeaderInfo.CompanyCode é obrigatório.", TipoLog = Model.TipoErroLog.Erro });
            }
            else if(pXml.UBLExtensions.UBLExtension.ExtensionContentAP.ApInvoiceHeaderInfo.CompanyCode.Length != 4)
            {
                lstErro.Add(new LogErro { Mensagem = "Invoice.UBLExtension.UBLExtension.ExtensionContent.ApInvoiceHeaderInfo.CompanyCode deve ser 4 dígitos.", TipoLog = Model.TipoErroLog.Erro });
            }

            if(string.IsNullOrEmpty(pXml.UBLExtensions.UBLExtension.ExtensionContentAP.ApInvoiceHeaderInfo.AccountCode))
            {
                lstErro.Add(new LogErro { Mensagem = "Invoice.UBLExtension.UBLExtension.ExtensionContent.ApInvoiceHeaderInfo.AccountCode é obrigatório.", TipoLog = Model.TipoErroLog.Erro });
            }

            if(string.IsNullOrEmpty(pXml.ID))
            {
                lstErro.Add(new LogErro { Mensagem = "Invoice.ID é obrigatório", TipoLog = Model.TipoErroLog.Erro });
            }

            if(string.IsNullOrEmpty(pXml.IssueDate))
            {
                lstErro.Add(new LogErro { Mensagem = "Invoice.IssueDate é obrigatório", TipoLog = Model.TipoErroLog.Erro });
            }
            else if(pXml.IssueDate.Length != 10)
            {
                // Only the length is checked here, not the date format.
                lstErro.Add(new LogErro { Mensagem = "Invoice.IssueDate deve ter 10 caracteres", TipoLog = Model.TipoErroLog.Erro });
            }

            if(string.IsNullOrEmpty(pXml.InvoiceTypeCode))
            {
                lstErro.Add(new LogErro { Mensagem = "Invoice.InvoiceTypeCode é obrigatório", TipoLog = Model.TipoErroLog.Erro });
            }
            else if(pXml.InvoiceTypeCode.Length != 1)
            {
                lstErro.Add(new LogErro { Mensagem = "Invoice.InvoiceTypeCode deve ter 1 caracteres", TipoLog = Model.TipoErroLog.Erro });
            }

            if(string.IsNullOrEmpty(pXml.DocumentCurrencyCode))
            {
                lstErro.Add(new LogErro { Mensagem = "Invoice.DocumentCurrencyCode é obrigatório.", TipoLog = Model.TipoErroLog.Erro });
            }
            else if(pXml.DocumentCurrencyCode.Length != 3)
            {
                lstErro.Add(new LogErro { Mensagem = "Invoice.DocumentCurrencyCode deve ter 3 caracteres.", TipoLog = Model.TipoErroLog.Erro });
            }

            foreach(InvoiceLineAP line in pXml.InvoiceLine)
            {
                // A null or empty cost code passes; any other value must be exactly 3 characters,
                // so ABC passes and AB fails.
                if(line.AccountingCost != null && (line.AccountingCost.Length != 3 && !string.IsNullOrEmpty(line.AccountingCost)))
                {
                    lstErro.Add(new LogErro { Mensagem = "Invoice.InvoiceLine.AccountingCost deve ter 3 caracteres. ID: " + line.ID, TipoLog = Model.TipoErroLog.Erro });
                }

                if(line.DocumentReference != null && string.IsNullOrEmpty(line.DocumentReference.ID))
                {
                    lstErro.Add(new LogErro { Mensagem = "Invoice.InvoiceLine.DocumentReference.ID é obrigatório. ID: " + line.ID, TipoLog = Model.TipoErroLog.Erro });
                }

                // Every line built by GerarXmlAP has an Item, so only its Name is checked.
                if(string.IsNullOrEmpty(line.Item.Name))
                {
                    lstErro.Add(new LogErro { Mensagem = "Invoice.Item.Name é obrigatório. ID: " + line.ID, TipoLog = Model.TipoErroLog.Erro });
                }
            }

            // Logged as Aviso rather than Erro, but GerarXmlAP and GravarLoteAP count it like any
            // other entry.
            if(!pPossuiLoteAccrual)
            {
                lstErro.Add(new LogErro { Mensagem = "Afretamento possui documentos pendentes de envio no ACCRUAL", TipoLog = Model.TipoErroLog.Aviso });
            }

            return lstErro;
        }

        #endregion PRIVATE METHODS
    }
}
