/*
 * Turns general-ledger voucher rows from a database query into XML export files, one per document
 * and emission/cancellation indicator. GerarXml gets the rows through GetDadosFncGLVoucher and
 * groups them. For each group it builds an XmlGLVoucher from the first row and adds one detail per
 * row, then serializes it, tidies the XML and checks it with ValidaXmlGL. Depending on the
 * GerarComErro setting, GravarLoteGL then records an export batch, filling its record through
 * PreencheRegistroGL and logging any errors. A nonzero batch number returned from GravarLoteGL
 * marks the file with an XML comment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using DAL;
using DAL.Repositorio;
using Model.Exportacao.AconKN;
using BLL.KN;


namespace BLL.KN
{
    public class ProcessaGLVoucher
    {
        /// <summary>
        /// The using block opens the Conhecimento repository for this one query and disposes it
        /// even when the query throws. The document number travels as text. If the repository
        /// returns null, GerarXml returns an empty list.
        /// </summary>
        List<Model.FuncaoSchema.IntegracaoKNQueryGLVoucherInterface> GetDadosFncGLVoucher(int pGrupo, int pEmpresa
            , int pFilial, string pNumeroDocumento, DateTime pDataInicial, DateTime pDataFinal)
        {
            // A failed query is logged and rethrown, so it is not taken for a period without data.
            List<Model.FuncaoSchema.IntegracaoKNQueryGLVoucherInterface> resultado = null;
            try
            {
                using (DAL.Repositorio.Conhecimento docConhecimento = new DAL.Repositorio.Conhecimento())
                {
                    resultado = docConhecimento.IntegracaoKnQueryGLVoucher(pGrupo, pEmpresa, pFilial, pNumeroDocumento, pDataInicial, pDataFinal);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
                throw;
            }
            return resultado;
        }


        /// <summary>
        /// Returns one DadosXmlExportacao per produced file, carrying the file name, owner keys,
        /// XmlDocument and the batch number, which is nonzero only when errors were logged. With
        /// NaoGerar, groups that fail validation are left out, so the list can be shorter than the
        /// number of groups.
        /// </summary>
        public List<Model.Exportacao.AconKN.DadosXmlExportacao> GerarXml(int pGrupo, int pEmpresa, int pFilial, int pNumeroDocumento, DateTime pDataInicial, DateTime pDataFinal
           , Model.TipoExportacao pTipoExportacao, String pCaminhoPastaFtp, Model.Enums.Ambiente pAmbiente, Model.Enums.GerarComErro pGerarComErro)

        {
            List<Model.FuncaoSchema.IntegracaoKNQueryGLVoucherInterface> resultado = null;
            Model.Exportacao.AconKN.XmlGLVoucher xmlGl = null;
            List<Model.Exportacao.AconKN.DadosXmlExportacao> lreturn = new List<Model.Exportacao.AconKN.DadosXmlExportacao>();
            Model.Exportacao.AconKN.DadosXmlExportacao item = new Model.Exportacao.AconKN.DadosXmlExportacao();
            // One list instance serves every voucher: it is cleared per group and assigned to the
            // new XmlGLVoucher. Each voucher must therefore be serialized before the next group
            // clears the list.
            List<Model.Exportacao.AconKN.VoucherDetail> lVoucherDetall = new List<Model.Exportacao.AconKN.VoucherDetail>();

            resultado = GetDadosFncGLVoucher(pGrupo, pEmpresa, pFilial, pNumeroDocumento.ToString(), pDataInicial, pDataFinal);
            if (resultado != null)
            {
                DateTime datano = System.DateTime.Now;
                int i = 0;
                string nroArquivo;
                // A document with both an emission row set and a cancellation row set forms two
                // groups. It then yields two vouchers and two files.
                foreach (var lstPKdocumento in resultado.GroupBy(dado => new { dado.PK_Documento, dado.IndicadorEmissaoCancelado }))
                {
                    // Re-filters the full result to this group's rows. The same sequence feeds
                    // both the header loop and the detail loop below.
                    IEnumerable<Model.FuncaoSchema.IntegracaoKNQueryGLVoucherInterface> domaindataList = resultado.Where(a => a.PK_Documento == lstPKdocumento.Key.PK_Documento && a.IndicadorEmissaoCancelado == lstPKdocumento.Key.IndicadorEmissaoCancelado);
                    foreach (Model.FuncaoSchema.IntegracaoKNQueryGLVoucherInterface dado in domaindataList)
                    {
                        lVoucherDetall.Clear();
                        // The file number is the run's start time plus one second per group
                        // processed, so names within one run differ. For example, the third group
                        // (i = 2) gets a time two seconds after the start.
                        nroArquivo = datano.AddSeconds(i).ToString("yyMMddHHmmss");
                        xmlGl = new Model.Exportacao.AconKN.XmlGLVoucher();
                        xmlGl.TotalDebitLcAmount = dado.TotalDebitLCAmount;
                        xmlGl.VoucherBatch = new Model.Exportacao.AconKN.VoucherBatch();
                        xmlGl.VoucherBatch.CompanyCode = dado.CompanyCode;
                        xmlGl.VoucherBatch.VoucherDate = dado.VoucherDate.ToString("yyy-MM-dd");
                        xmlGl.VoucherBatch.GeneratedFrom = "AVAGL";
                        xmlGl.VoucherBatch.Reverse = "N";
                        xmlGl.VoucherBatch.Description = dado.Description;
                        xmlGl.VoucherBatch.NoOfVoucher = "1";
                        xmlGl.VoucherBatch.VoucherHeader = new Model.Exportacao.AconKN.VoucherHeader();
                        xmlGl.VoucherBatch.VoucherHeader.Description = dado.Description;
                        // The detail count is taken from the query's QtdRegDetalhamento on the
                        // header row, not counted from the details built below.
                        xmlGl.VoucherBatch.VoucherHeader.NoOfVoucherDetail = dado.QtdRegDetalhamento.ToString();

                        //Loop tabela detail
                        foreach (Model.FuncaoSchema.IntegracaoKNQueryGLVoucherInterface dado01 in domaindataList)
                        {
                            // Only the exact text "FSL" produces an FSL detail with job file,
                            // charge category and creditor. Any other value, including null,
                            // produces a GL detail with an account code. Each detail therefore has
                            // exactly one of Fsl or Gl set, which ValidaXmlGL relies on.
                            if (dado01.TipoDetail == "FSL")
                            {
                                Model.Exportacao.AconKN.VoucherDetail itemDetailFSL = new Model.Exportacao.AconKN.VoucherDetail();
                                itemDetailFSL.Fsl = new Model.Exportacao.AconKN.Fsl();
                                itemDetailFSL.Fsl.JobFileNo = dado01.JobFileNO;
                                itemDetailFSL.Fsl.ChargeCategory = dado01.ChargeCategory;
                                itemDetailFSL.Fsl.FslCreditor = dado01.FSLCreditor;
                                itemDetailFSL.DebitCreditAmountType = dado01.DebitCreditAmountType;
                                itemDetailFSL.CurrencyCode = "BRL";
                                itemDetailFSL.LcAmount = dado01.LCAmount;
                                itemDetailFSL.GlParticular1 = dado01.GlParticular1;
                                lVoucherDetall.Add(itemDetailFSL);
                            }
                            else
                            {
                                Model.Exportacao.AconKN.VoucherDetail itemDetailFCL = new Model.Exportacao.AconKN.VoucherDetail();
                                itemDetailFCL.Gl = new Model.Exportacao.AconKN.Gl();
                                itemDetailFCL.Gl.GlAccountCode = dado01.GlAccountCode;
                                itemDetailFCL.DebitCreditAmountType = dado01.DebitCreditAmountType;
                                itemDetailFCL.CurrencyCode = "BRL";
                                itemDetailFCL.LcAmount = dado01.LCAmount;
                                itemDetailFCL.GlParticular1 = dado01.GlParticular1;
                                lVoucherDetall.Add(itemDetailFCL);
                            }
                        }
                        // This assignment makes the header point at the shared list, not a copy.
                        xmlGl.VoucherBatch.VoucherHeader.VoucherDetail = lVoucherDetall;

                        // Criar o XML:
                        System.Xml.XmlDocument xDoc = Util.Serializacao.Serialize(xmlGl);
                        string novoXml = xDoc.InnerXml;
                        // Adds standalone="yes" to the XML declaration. It then strips the xsd and
                        // xsi namespace declarations wherever they appear in the serialized text.
                        novoXml = novoXml.Replace("?>", " standalone=\"yes\"?>");
                        novoXml = novoXml.Replace("xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", "");
                        novoXml = novoXml.Replace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", "");
                        // Reparses the edited text so the XmlDocument reflects these string edits.
                        xDoc.LoadXml(novoXml);
                        String vGrupo, vEmpresa, vFilial,vUnidade;
                        // Preencher os dados do arquivo
                        item = new Model.Exportacao.AconKN.DadosXmlExportacao();
                        vGrupo = dado.GrupoDocumento.ToString();
                        vEmpresa = dado.EmpresaDocumento.ToString();
                        vFilial = dado.FilialDocumento.ToString();
                        vUnidade = dado.UnidadeDocumento.ToString();

                        // The keys are taken from the header row's document fields, not from the
                        // method's grupo/empresa/filial parameters.
                        item.Grupo = Convert.ToInt32(vGrupo);
                        item.Empresa = Convert.ToInt32(vEmpresa);
                        item.Filial = Convert.ToInt32(vFilial);
                        item.Unidade = Convert.ToInt32(vUnidade);

                        item.TipoDocumento = 6;
                        // For example, with document 123, filial 4 and serie 1 the name is AVAGL_
                        // plus the 12-digit file number plus _CTE123F4S1.xml.
                        item.NomeArquivo = "AVAGL_" + nroArquivo + "_CTE" + dado.NumeroDocumento.ToString() + "F" + dado.FilialDocumento.ToString() + "S" + dado.SerieDocumento.ToString() + ".xml";
                        item.Xml = xDoc;

                        var lErros = ValidaXmlGL(xmlGl);
                        // With Gerar, the file is recorded and returned whether or not there
                        // are errors. With NaoGerar, a file with any validation error is skipped
                        // entirely: no batch, no log and no output.
                        if (pGerarComErro == Model.Enums.GerarComErro.Gerar || (pGerarComErro == Model.Enums.GerarComErro.NaoGerar && lErros.Count() == 0))
                        {
                            // GravarLoteGL always records a batch and returns its number only when
                            // lErros is non-empty, otherwise 0.
                            item.SequenciaLog = this.GravarLoteGL(item.Grupo, item.Empresa, item.Filial,item.Unidade, pTipoExportacao, pCaminhoPastaFtp, item.NomeArquivo, dado, lErros, pAmbiente);
                            if (item.SequenciaLog != 0)
                            {
                                novoXml = xDoc.InnerXml;
                                // The warning comment is inserted right after the XML declaration
                                // and names the batch to look up in the log report. The text is
                                // then reparsed.
                                novoXml = novoXml.Replace("?>", "?>" + Environment.NewLine + String.Format("<!-- ********** OCORRERAM ERROS DURANTE A GERACAO DO ARQUIVO. CONSULTE O LOTE {0} NO RELATORIO DE LOGS ********** -->", item.SequenciaLog));
                                xDoc.LoadXml(novoXml);
                                item.Xml = xDoc;
                            }
                            lreturn.Add(item);
                        }


                        // The counter advances for every group, including groups skipped by
                        // validation, so skipped groups still consume a second of the file number.
                        i++;
                        // Leaves the loop after the first row, so each group yields exactly one
                        // voucher, with that row as header and all the group's rows as details.
                        break;
                    }
                }
            }
            return lreturn;

        }
        /// <summary>
        /// Treats a field equal to the literal "*" as missing; null or empty values are not
        /// flagged. The company code is checked once. Each FSL detail is checked for three fields
        /// and each GL detail for its account code, and every finding is an Erro. A voucher with no
        /// details can only fail on the company code.
        /// </summary>
        static List<Model.LogErro> ValidaXmlGL(Model.Exportacao.AconKN.XmlGLVoucher pXml)
        {
            List<Model.LogErro> lreturn = new List<Model.LogErro>();
            if (pXml.VoucherBatch.CompanyCode == "*")
            {
                lreturn.Add(new Model.LogErro { Mensagem = "GLVoucher.VoucherBatch.CompanyCode é obrigatório.", TipoLog = Model.TipoErroLog.Erro });
            }
            foreach (Model.Exportacao.AconKN.VoucherDetail item in pXml.VoucherBatch.VoucherHeader.VoucherDetail)
            {
                if (item.Fsl != null)
                {
                    if (item.Fsl.JobFileNo == "*")
                    {
                        lreturn.Add(new Model.LogErro { Mensagem = "GLVoucher.VoucherBatch.VoucherHeader.VoucherDetail.Fsl.JobFileNo é obrigatório.", TipoLog = Model.TipoErroLog.Erro });
                    }
                    if (item.Fsl.ChargeCategory == "*")
                    {
                        lreturn.Add(new Model.LogErro { Mensagem = "GLVoucher.VoucherBatch.VoucherHeader.VoucherDetail.Fsl.ChargeCategory é obrigatório.", TipoLog = Model.TipoErroLog.Erro });
                    }
                    if (item.Fsl.FslCreditor == "*")
                    {
                        lreturn.Add(new Model.LogErro { Mensagem = "GLVoucher.VoucherBatch.VoucherHeader.VoucherDetail.Fsl.FslCreditor é obrigatório.", TipoLog = Model.TipoErroLog.Erro });
                    }

                }

                if (item.Gl != null)
                {
                    if (item.Gl.GlAccountCode == "*")
                    {
                        lreturn.Add(new Model.LogErro { Mensagem = "GLVoucher.VoucherBatch.VoucherHeader.VoucherDetail.Gl.GlAccountCode é obrigatório.", TipoLog = Model.TipoErroLog.Erro });
                    }
                }
            }
            return lreturn;
        }

        /// <summary>
        /// A batch row is written on every call. The EDI record is stored only in the Integracao
        /// environment when there are no errors. Errors go to the error log instead, and only then
        /// is the batch sequence returned; otherwise the result is 0.
        /// </summary>
        int GravarLoteGL(int pGrupo
            , int pEmpresa
            , int pFilial
            , int pUnidade
            , Model.TipoExportacao pTipoGeracao
            , String pDiretorioFtp
            , String pNomeArquivo
            , Model.FuncaoSchema.IntegracaoKNQueryGLVoucherInterface pGLInterface
            , List<Model.LogErro> pErros
            , Model.Enums.Ambiente pAmbiente
            , int pUsuarioInclusao = 1)
        {

            int sequencia = 0;
            Apoio baseApoio = new Apoio();
            bool haErros = pErros.Count() > 0;
            // The 758 passed here is the same value PreencheRegistroGL puts into EdiExportacao, so
            // both must change together.
            Model.LoteExportacaoEdi lote = baseApoio.GravarLote(pGrupo, pEmpresa, pFilial,pUnidade, (int)pTipoGeracao, pDiretorioFtp, pNomeArquivo, pUsuarioInclusao, haErros, 758);

            Model.Exportacao.AconKN.RegistroEdi registro = this.PreencheRegistroGL(pGrupo, pEmpresa, lote.sequencia, pGLInterface);
            if (pAmbiente == Model.Enums.Ambiente.Integracao && haErros == false)
            {
                baseApoio.GravarLoteRegistro(pGrupo, pEmpresa, pFilial,pUnidade , registro);
            }

            if (haErros) //Somente gravar no log se tiver erro 
            {
                // The log entry uses document type "6", matching TipoDocumento in GerarXml and
                // PreencheRegistroGL, and the supplier CNPJ/CPF code from the header row.
                baseApoio.GerarLogErro(pGrupo, pEmpresa, pFilial, (int)lote.sequencia, pErros, "6", registro.NumeroSequenciaDocumento.Value, pGLInterface.CnpjCpfCodigoFornecedor, null);
            }
            if (haErros) { sequencia = (int)lote.sequencia; }
            return sequencia;
        }
        /// <summary>
        /// Builds the single record of a batch (SequenciaRegistro 1) from the group's header row,
        /// linking it to the batch through pSequenciaLote.
        /// </summary>
        private Model.Exportacao.AconKN.RegistroEdi PreencheRegistroGL(int pGrupo, int pEmpresa, long pSequenciaLote, Model.FuncaoSchema.IntegracaoKNQueryGLVoucherInterface pGLInterface)
        {
            Model.Exportacao.AconKN.RegistroEdi lReturn = new Model.Exportacao.AconKN.RegistroEdi();
            decimal vValorReferencia;
            vValorReferencia = new decimal();
            // The total goes through text before parsing. If parsing fails, TryParse leaves the
            // reference value at 0 instead of throwing.
            decimal.TryParse(pGLInterface.TotalDebitLCAmount.ToString(), out vValorReferencia);
            DateTime vDataEmissao = Convert.ToDateTime(pGLInterface.VoucherDate);
            lReturn.Grupo = pGrupo;
            lReturn.Empresa = pEmpresa;
            lReturn.Sequencia = pSequenciaLote;
            lReturn.SequenciaRegistro = 1;
            lReturn.TipoDocumento = 6;
            lReturn.GrupoDocumento = pGLInterface.GrupoDocumento;
            lReturn.EmpresaDocumento = pGLInterface.EmpresaDocumento;
            lReturn.FilialDocumento = pGLInterface.FilialDocumento;
            lReturn.UnidadeDocumento = pGLInterface.UnidadeDocumento;
            lReturn.DiferenciadorNumeroDocumento = pGLInterface.DiferenciadorNumeroDocumento;
            lReturn.SerieDocumento = pGLInterface.SerieDocumento;
            lReturn.NumeroSequenciaDocumento = pGLInterface.NumeroDocumento;
            lReturn.Observacao = pGLInterface.Description;
            lReturn.ValorReferencia = vValorReferencia;
            // Only "C" maps to 1; any other indicator, including null, maps to 2. SituacaoEnvio
            // keeps the raw indicator.
            lReturn.CancelamentoEnviado = (pGLInterface.IndicadorEmissaoCancelado == "C" ? 1 : 2);
            lReturn.EdiExportacao = 758;
            lReturn.SituacaoEnvio = pGLInterface.IndicadorEmissaoCancelado;
            lReturn.IdTipoIntegracao = 20;
            lReturn.DataEmissao = vDataEmissao;
            return lReturn;
        }

    }


}
