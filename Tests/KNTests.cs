/*
 * Builds GL voucher and AP invoice XML from rows seeded in the integration source tables. Each
 * fact checks both the XML and what the generators record: the EDI batch, its per-document
 * records, its validation logs and, once queued, the export file with its binary content. A fact
 * first clears its own group with limpa. It then seeds the header and line tables with documentoGL
 * or documentoAP and maps CNPJs to account codes in deparaacon. GerarXml and GerarXmlAP return one
 * DadosXmlExportacao per file, which Apoio.AdicionarFilaExportacao turns into queue rows. The
 * GerarComErro value decides whether a document with validation errors still yields a file and a
 * batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using BLL.KN;
using Model.Enums;
using Model.Exportacao.AconKN;
using Xunit;

namespace Tests
{
    /// <summary>
    /// KN (ACON) accounting export: GL vouchers (EDI 758) and AP invoices (EDI 719) built from the
    /// interface functions, their EDI batches, records and logs, and the queued FTP/SFTP files.
    /// Groups 701-707 belong to these tests.
    /// </summary>
    [Collection("banco")]
    public class KNTests
    {
        /// <summary>
        /// Inicio and Fim are the default generation window. All emission dates seeded with the
        /// default window fall inside it.
        /// </summary>
        private static readonly DateTime Inicio = new DateTime(2024, 3, 1);
        private static readonly DateTime Fim = new DateTime(2024, 3, 31);

        /// <summary>
        /// Deletes children before parents: the binaries before their export rows, the records and
        /// logs before their batch, the details and items before their headers, and then both
        /// mapping tables.
        /// </summary>
        private static void limpa(int grupo)
        {
            Banco.executa(string.Format(
                "delete from arquivo.exportacaoarquivoarquivobinario where idexportacaoarquivo in (select id from arquivo.exportacaoarquivo where grupo = {0});" +
                "delete from arquivo.exportacaoarquivo where grupo = {0};" +
                "delete from public.loteexportacaoedi_registro where grupo = {0}; delete from public.loteexportacaoedilog where grupo = {0};" +
                "delete from public.loteexportacaoedi where grupo = {0};" +
                "delete from public.integracaokn_glvoucher_detalhe where grupo = {0}; delete from public.integracaokn_glvoucher where grupo = {0};" +
                "delete from public.integracaokn_ap_item where grupo = {0}; delete from public.integracaokn_ap where grupo = {0};" +
                "delete from public.deparaacon where grupo = {0}; delete from public.deparapendenteacon where grupo = {0};", grupo));
        }

        /// <summary>
        /// A waybill (branch 1, unit 1, series 1) with an FSL debit and a GL credit line of 150.
        /// </summary>
        private static void documentoGL(int grupo, int numero, string emissao, string cancelamento, string companyCode, string glAccount)
        {
            // The first seven columns are shared by the header and its detail lines: the group,
            // the fixed branch/unit/series values and the document number. Null cancellation,
            // company code or GL account are written as SQL null so the error fact can leave the
            // required fields empty.
            string chave = grupo + ", 1, 1, 1, 0, 1, " + numero;
            // The inserts are positional, so the value order must match the table column order.
            // The reference text 'CTE n' reappears, without the space, in the file name.
            Banco.executa("insert into public.integracaokn_glvoucher values (" + chave + ", '" + emissao + "', " + (cancelamento == null ? "null" : "'" + cancelamento + "'") +
                ", " + (companyCode == null ? "null" : "'" + companyCode + "'") + ", 'CTE " + numero + "', '11222333000144');" +
                "insert into public.integracaokn_glvoucher_detalhe values (" + chave + ", 1, 'FSL', null, 'JOB" + numero + "', 'FRT', 'D', 150.00, 'frete')," +
                "(" + chave + ", 2, 'GL', " + (glAccount == null ? "null" : "'" + glAccount + "'") + ", null, null, 'C', 150.00, 'receita')");
        }

        /// <summary>
        /// A payable document (type 154) of the supplier with lines of 100.00 (file F1) and 50.50
        /// (no file); documento1 is the related waybill, when given.
        /// </summary>
        private static void documentoAP(int grupo, int numero, int? documento1)
        {
            // Type 154 leads the key. doc1 supplies exactly eleven columns either way: the linked
            // waybill (type 57, the carrier CNPJ, number documento1 and a trailing 3) or eleven
            // nulls.
            string chave = "154, " + grupo + ", 1, 1, 1, 0, 1, " + numero;
            string doc1 = documento1 == null ? "null, null, null, null, null, null, null, null, null, null, null"
                : "57, " + grupo + ", 1, 1, 1, '11222333000144', '2024-03-05', 0, 1, " + documento1 + ", 3";
            // The two lines total 100.00 + 50.50 = 150.50, which is the expected PayableAmount and
            // LCYAmountTot. Only the first line has a file value ('F1'), so only it gets a
            // DocumentReference.
            Banco.executa("insert into public.integracaokn_ap values (" + chave + ", '2024-03-07', '22333444000155', '01', 'INV" + numero + "', 'I', 'BRL', " + doc1 +
                ", null, null, null, null, null, null, null, null, null, null);" +
                "insert into public.integracaokn_ap_item values (" + chave + ", 1, 'REF1', 'FRT', 'F1', 'TR" + numero + "', 100.00)," +
                "(" + chave + ", 2, 'REF2', 'ADV', null, 'TR" + numero + "', 50.50)");
        }

        /// <summary>
        /// Replaces {0} in the SQL with the group, so every query stays inside the fact's own rows.
        /// </summary>
        private static object valor(string sql, int grupo)
        {
            return Banco.valor(string.Format(sql, grupo));
        }

        /// <summary>
        /// XPath matches elements by namespace URI, not by the document's prefix, so these prefixes
        /// work even though the generated root uses "ns5".
        /// </summary>
        private static XmlNamespaceManager nomes(XmlDocument xml)
        {
            var ns = new XmlNamespaceManager(xml.NameTable);
            ns.AddNamespace("inv", "urn:oasis:names:specification:ubl:schema:xsd:Invoice-2");
            ns.AddNamespace("cac", "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2");
            ns.AddNamespace("cbc", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
            ns.AddNamespace("ext", "urn:oasis:names:specification:ubl:schema:xsd:CommonExtensionComponents-2");
            return ns;
        }

        [Fact]
        public void voucherGLGeradoEGravadoEFilaFtp()
        {
            limpa(701);
            documentoGL(701, 7001, "2024-03-05", null, "0001", "4001");
            // Maps the carrier CNPJ to CR701, which must appear as the FslCreditor of the FSL
            // line.
            Banco.executa("insert into public.deparaacon values (701, 1, '11222333000144', 'CR701')");

            List<DadosXmlExportacao> arquivos = new ProcessaGLVoucher().GerarXml(701, 1, 1, 0, Inicio, Fim, Model.TipoExportacao.FTP, "/kn/gl", Ambiente.Integracao, GerarComErro.Gerar);

            var arquivo = Assert.Single(arquivos);
            // Expected name: the AVAGL prefix, 12 digits, then the voucher reference "CTE 7001"
            // without its space, followed by the F1S1 suffix.
            Assert.Matches(@"^AVAGL_\d{12}_CTE7001F1S1\.xml$", arquivo.NomeArquivo);
            // SequenciaLog stays 0 when nothing was logged. In the error facts it carries the
            // batch sequence.
            Assert.Equal(0, arquivo.SequenciaLog);
            Assert.Equal(6, arquivo.TipoDocumento);
            // Both the declaration and the missing xsi namespace are checked on the serialized
            // text, since they do not appear as nodes to query.
            Assert.Contains("standalone=\"yes\"", arquivo.Xml.InnerXml);
            Assert.DoesNotContain("xmlns:xsi", arquivo.Xml.InnerXml);
            XmlElement raiz = arquivo.Xml.DocumentElement;
            Assert.Equal("GLVoucher", raiz.Name);
            // Only the debit line counts toward the debit total, so 150.00 comes from the single D
            // line.
            Assert.Equal("150.00", raiz.SelectSingleNode("TotalDebitLcAmount").InnerText);
            Assert.Equal("0001", raiz.SelectSingleNode("VoucherBatch/CompanyCode").InnerText);
            Assert.Equal("2024-03-05", raiz.SelectSingleNode("VoucherBatch/VoucherDate").InnerText);
            Assert.Equal("2", raiz.SelectSingleNode("VoucherBatch/VoucherHeader/NoOfVoucherDetail").InnerText);
            XmlNodeList detalhes = raiz.SelectNodes("VoucherBatch/VoucherHeader/VoucherDetail");
            Assert.Equal(2, detalhes.Count);
            // The first detail is the FSL debit, and its creditor is resolved through deparaacon.
            Assert.Equal("JOB7001|FRT|CR701|D|150.00", string.Join("|", new[] { "Fsl/JobFileNo", "Fsl/ChargeCategory", "Fsl/FslCreditor", "DebitCreditAmountType", "LcAmount" }.Select(c => detalhes[0].SelectSingleNode(c).InnerText)));
            Assert.Equal("4001|C|BRL", string.Join("|", new[] { "Gl/GlAccountCode", "DebitCreditAmountType", "CurrencyCode" }.Select(c => detalhes[1].SelectSingleNode(c).InnerText)));

            // If diretoriodestino were null, the whole concatenation would be null in PostgreSQL.
            // The trailing "|" therefore shows that an FTP batch stores an empty directory.
            Assert.Equal("1|1|758|", valor("select situacao || '|' || tipogeracao || '|' || ediexportacao || '|' || diretoriodestino from public.loteexportacaoedi where grupo = {0} and nomearquivo = '" + arquivo.NomeArquivo + "'", 701));
            // One record per exported document: type 6, value 150.00, situacaoenvio E, EDI 758.
            Assert.Equal("6|7001|2024-03-05|150.00|2|E|20|758", valor("select tipodocumento || '|' || numerosequenciadocumento || '|' || dtemissaodocumento::date || '|' || valorreferencia || '|' || cancelamentoenviado || '|' || situacaoenvio || '|' || idtipointegracao || '|' || ediexportacao from public.loteexportacaoedi_registro where grupo = {0}", 701));

            // This passes port 21 with true and is expected to store tipoenvio 3. The AP fact
            // passes port 22 with false and gets tipoenvio 4.
            new Apoio().AdicionarFilaExportacao(701, 1, 1, 1, "127.0.0.1", 21, "/kn/gl", "knuser", "knsenha", arquivos, "GL", true);

            Assert.Equal("3|127.0.0.1|21|/kn/gl|1|knuser|0|Exportação acon KN GL.", valor("select tipoenvio || '|' || ftpservidor || '|' || ftpporta || '|' || ftpcaminhopasta || '|' || ftptipoconexao || '|' || ftpusuario || '|' || situacao || '|' || descricao from arquivo.exportacaoarquivo where grupo = {0}", 701));
            // The binary row keeps the name without its extension and stores the extension
            // separately.
            string nome = arquivo.NomeArquivo.Replace(".xml", "");
            Assert.Equal(nome + "|xml|0|1", valor("select b.nomearquivo || '|' || b.extensao || '|' || b.situacao || '|' || b.tipoarquivo from arquivo.exportacaoarquivoarquivobinario b join arquivo.exportacaoarquivo e on e.id = b.idexportacaoarquivo where e.grupo = {0}", 701));
            var conteudo = (byte[])valor("select b.conteudoarquivo from arquivo.exportacaoarquivoarquivobinario b join arquivo.exportacaoarquivo e on e.id = b.idexportacaoarquivo where e.grupo = {0}", 701);
            // The queued bytes must be the UTF-8 encoding of the returned document's OuterXml,
            // byte for byte.
            Assert.Equal(arquivo.Xml.OuterXml, Encoding.UTF8.GetString(conteudo));
        }

        [Fact]
        public void voucherGLComCampoFaltandoSoSaiComGerarELogaOsErros()
        {
            limpa(702);
            // With no company code, no GL account and no deparaacon row, three required fields are
            // missing: CompanyCode, FslCreditor and GlAccountCode.
            documentoGL(702, 7002, "2024-03-06", null, null, null);

            // NaoGerar yields no file and writes no batch at all.
            Assert.Empty(new ProcessaGLVoucher().GerarXml(702, 1, 1, 7002, Inicio, Fim, Model.TipoExportacao.FTP, "/kn/gl", Ambiente.Integracao, GerarComErro.NaoGerar));
            Assert.Equal(0L, valor("select count(*) from public.loteexportacaoedi where grupo = {0}", 702));

            // Gerar still produces the file, here to a directory. The directory is stored on the
            // batch.
            var arquivo = Assert.Single(new ProcessaGLVoucher().GerarXml(702, 1, 1, 7002, Inicio, Fim, Model.TipoExportacao.Diretorio, "/saida", Ambiente.Integracao, GerarComErro.Gerar));

            // The batch of a file with errors has situacao 2. Its sequence must equal SequenciaLog
            // and the number quoted in the warning comment inside the XML.
            long lote = (long)valor("select sequencia from public.loteexportacaoedi where grupo = {0} and situacao = 2 and diretoriodestino = '/saida'", 702);
            Assert.Equal((int)lote, arquivo.SequenciaLog);
            Assert.Contains("<!-- ********** OCORRERAM ERROS DURANTE A GERACAO DO ARQUIVO. CONSULTE O LOTE " + lote + " NO RELATORIO DE LOGS ********** -->", arquivo.Xml.InnerXml);
            // One log row per missing field, numbered 1 to 3, all with tipovalidacao 4.
            Assert.Equal("1:4:GLVoucher.VoucherBatch.CompanyCode é obrigatório.|2:4:GLVoucher.VoucherBatch.VoucherHeader.VoucherDetail.Fsl.FslCreditor é obrigatório.|3:4:GLVoucher.VoucherBatch.VoucherHeader.VoucherDetail.Gl.GlAccountCode é obrigatório.",
                valor("select string_agg(sequencialog || ':' || tipovalidacao || ':' || descricao, '|' order by sequencialog) from public.loteexportacaoedilog where grupo = {0}", 702));
            Assert.Equal("Empresa: 1, Filial: 1, Documento: 6, Numero/Sequencia: 7002, CNPJ/CPF/Codigo: 11222333000144", valor("select complemento from public.loteexportacaoedilog where grupo = {0} and sequencialog = 1", 702));
            // A file generated with errors writes no document records.
            Assert.Equal(0L, valor("select count(*) from public.loteexportacaoedi_registro where grupo = {0}", 702));
        }

        [Fact]
        public void cancelamentoGLMarcaORegistroDaEmissao()
        {
            limpa(703);
            // The emission falls inside the first April window and the cancellation inside the
            // second.
            documentoGL(703, 7003, "2024-04-02", "2024-04-20", "0001", "4001");
            Banco.executa("insert into public.deparaacon values (703, 1, '11222333000144', 'CR703')");
            var gl = new ProcessaGLVoucher();

            // Under Ambiente.Normal the batch is written but no record is, so this run leaves
            // nothing for the cancellation to mark.
            Assert.Single(gl.GerarXml(703, 1, 1, 7003, new DateTime(2024, 4, 1), new DateTime(2024, 4, 10), Model.TipoExportacao.FTP, "/kn/gl", Ambiente.Normal, GerarComErro.Gerar));
            Assert.Equal(1L, valor("select count(*) from public.loteexportacaoedi where grupo = {0}", 703));
            Assert.Equal(0L, valor("select count(*) from public.loteexportacaoedi_registro where grupo = {0}", 703));

            // Only this Integracao run creates the emission record that the later cancellation
            // updates.
            Assert.Single(gl.GerarXml(703, 1, 1, 7003, new DateTime(2024, 4, 1), new DateTime(2024, 4, 10), Model.TipoExportacao.FTP, "/kn/gl", Ambiente.Integracao, GerarComErro.Gerar));
            // A window containing only the cancellation date produces the reversing voucher.
            var cancelamento = Assert.Single(gl.GerarXml(703, 1, 1, 7003, new DateTime(2024, 4, 15), new DateTime(2024, 4, 25), Model.TipoExportacao.FTP, "/kn/gl", Ambiente.Integracao, GerarComErro.Gerar));

            // The debit and credit sides are swapped from the emission's D then C order.
            Assert.Equal("C|D", string.Join("|", cancelamento.Xml.SelectNodes("//VoucherDetail/DebitCreditAmountType").Cast<XmlNode>().Select(n => n.InnerText)));
            // The last batch written is the cancellation's.
            long loteCancelamento = (long)valor("select max(sequencia) from public.loteexportacaoedi where grupo = {0}", 703);
            // The emission record is marked C and points at the cancellation batch and at its
            // record 1.
            Assert.Equal("C|" + loteCancelamento + "|1", valor("select situacaoenvio || '|' || sequenciacancelamento || '|' || sequenciaregistrocancelamento from public.loteexportacaoedi_registro where grupo = {0} and cancelamentoenviado = 2", 703));
            // The cancellation writes its own record, flagged with cancelamentoenviado 1.
            Assert.Equal("C", valor("select situacaoenvio from public.loteexportacaoedi_registro where grupo = {0} and cancelamentoenviado = 1 and sequencia = " + loteCancelamento, 703));
        }

        [Fact]
        public void cancelamentoApontaParaOLoteEORegistroQueCancelam()
        {
            limpa(707);
            // An emission record in batch 1, record 1. The document's group 7071 differs from the
            // batch group 707 on purpose.
            var registro = new RegistroEdi { Sequencia = 1, SequenciaRegistro = 1, GrupoDocumento = 7071, EmpresaDocumento = 2, FilialDocumento = 1, UnidadeDocumento = 1,
                DataEmissao = new DateTime(2024, 3, 5), DiferenciadorNumeroDocumento = 0, SerieDocumento = 1, NumeroSequenciaDocumento = 7007, CancelamentoEnviado = 2, SituacaoEnvio = "E" };
            new Apoio().GravarLoteRegistro(707, 1, 1, 1, registro);
            // The same object is reused as the cancellation: batch 2, record 3, flagged 1 and
            // marked C.
            registro.Sequencia = 2; registro.SequenciaRegistro = 3; registro.CancelamentoEnviado = 1; registro.SituacaoEnvio = "C";

            // Writing the cancellation updates the matching emission row. Its cancellation group
            // 707 comes from the first argument, not from GrupoDocumento.
            new Apoio().GravarLoteRegistro(707, 1, 1, 1, registro);

            Assert.Equal("C|707|1|2|3", valor("select situacaoenvio || '|' || grupocancelamento || '|' || empresacancelamento || '|' || sequenciacancelamento || '|' || sequenciaregistrocancelamento from public.loteexportacaoedi_registro where grupo = {0} and sequencia = 1", 707));
        }

        [Fact]
        public void invoiceAPGeradaEGravadaEFilaSftp()
        {
            limpa(704);
            documentoAP(704, 7101, null);
            // Maps the supplier CNPJ to CR7101, which is expected as AccountCode and
            // acondebtororcreditorcode.
            Banco.executa("insert into public.deparaacon values (704, 1, '22333444000155', 'CR7101')");

            // Under pt-BR, the culture of the servers, the function's "100.00" still reads as 100.00.
            var cultura = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The finally block below restores the thread culture even if generation throws, so
            // later facts on this thread keep their own culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-BR");
            List<DadosXmlExportacao> arquivos;
            try { arquivos = new ProcessamentoAP().GerarXmlAP(704, 1, 1, 0, 0, Inicio, Fim, Model.TipoExportacao.SFTP, "/kn/ap", Ambiente.Normal, GerarComErro.Normal); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = cultura; }

            var arquivo = Assert.Single(arquivos);
            // The name is the AVAAP prefix, 12 digits and the supplier invoice number.
            Assert.Matches(@"^AVAAP_\d{12}_INV7101\.xml$", arquivo.NomeArquivo);
            Assert.Equal(0, arquivo.SequenciaLog);
            Assert.Equal(154, arquivo.TipoDocumento);
            XmlDocument xml = arquivo.Xml;
            var ns = nomes(xml);
            Assert.Equal("ns5:Invoice", xml.DocumentElement.Name);
            Assert.Equal("urn:oasis:names:specification:ubl:schema:xsd:Invoice-2", xml.DocumentElement.NamespaceURI);
            // The header extension carries the company code, the source tag and the mapped account
            // code.
            Assert.Equal("BR01|AVAAP|CR7101", string.Join("|", new[] { "CompanyCode", "GeneratedFrom", "AccountCode" }.Select(c => xml.SelectSingleNode("/inv:Invoice/ext:UBLExtensions/ext:UBLExtension/ext:ExtensionContent/ApInvoiceHeaderInfo/" + c, ns).InnerText)));
            Assert.Equal("INV7101|2024-03-07|I|BRL", string.Join("|", new[] { "ID", "IssueDate", "InvoiceTypeCode", "DocumentCurrencyCode" }.Select(c => xml.SelectSingleNode("/inv:Invoice/cbc:" + c, ns).InnerText)));
            // The payable amount is the sum of both lines, 150.50, tagged with the BRL currency
            // attribute.
            Assert.Equal("150.50", xml.SelectSingleNode("/inv:Invoice/cac:LegalMonetaryTotal/cbc:PayableAmount[@currencyID='BRL']", ns).InnerText);
            XmlNodeList linhas = xml.SelectNodes("/inv:Invoice/cac:InvoiceLine", ns);
            Assert.Equal(2, linhas.Count);
            // The first line carries its file 'F1' as DocumentReference, its value as both
            // extension and price, and a tax of 0.00.
            Assert.Equal("1|REF1|100.00|FRT|F1|TR7101|100.00|0.00", string.Join("|", new[] { "cbc:ID", "cbc:Note", "cbc:LineExtensionAmount", "cbc:AccountingCost", "cac:DocumentReference/cbc:ID", "cac:Item/cbc:Name", "cac:PricingReference/cac:AlternativeConditionPrice/cbc:PriceAmount", "cac:TaxTotal/cac:TaxSubtotal/cbc:TaxAmount" }.Select(c => linhas[0].SelectSingleNode(c, ns).InnerText)));
            // A line without a file gets no DocumentReference element, not an empty one.
            Assert.Null(linhas[1].SelectSingleNode("cac:DocumentReference", ns));

            Assert.Equal("1|719|" + arquivo.NomeArquivo, valor("select situacao || '|' || ediexportacao || '|' || nomearquivo from public.loteexportacaoedi where grupo = {0}", 704));
            // The record keeps the first line's file, transaction and value of 100.00. It uses
            // integration type 19 and EDI 719.
            Assert.Equal("154|7101|INV7101|CR7101|22333444000155|F1|TR7101|100.00|E|19|719|2", valor("select tipodocumento || '|' || numerosequenciadocumento || '|' || aconinvoicenumber || '|' || acondebtororcreditorcode || '|' || cnpjcpfcodigopagador || '|' || filelogic || '|' || observacao || '|' || valorreferencia || '|' || situacaoenvio || '|' || idtipointegracao || '|' || ediexportacao || '|' || cancelamentoenviado from public.loteexportacaoedi_registro where grupo = {0}", 704));

            new Apoio().AdicionarFilaExportacao(704, 1, 1, 1, "127.0.0.1", 22, "/kn/ap", "knuser", "knsenha", arquivos, "AP", false);

            // Port 22 with false is expected to store tipoenvio 4.
            Assert.Equal("4|22|Exportação acon KN AP.", valor("select tipoenvio || '|' || ftpporta || '|' || descricao from arquivo.exportacaoarquivo where grupo = {0}", 704));
            var conteudo = (byte[])valor("select b.conteudoarquivo from arquivo.exportacaoarquivoarquivobinario b join arquivo.exportacaoarquivo e on e.id = b.idexportacaoarquivo where e.grupo = {0}", 704);
            Assert.Equal(xml.OuterXml, Encoding.UTF8.GetString(conteudo));
        }

        [Fact]
        public void invoiceAPSemContaAcOnESemAccrualLogaEPendenciaAteOVoucherDoDocumento()
        {
            limpa(705);
            // The AP is linked to waybill 7005, whose GL voucher has not been exported, and no
            // CNPJ is mapped yet.
            documentoGL(705, 7005, "2024-03-05", null, "0001", "4001");
            documentoAP(705, 7105, 7005);
            var ap = new ProcessamentoAP();

            // NaoGerarComErro drops the document with errors and writes no batch.
            Assert.Empty(ap.GerarXmlAP(705, 1, 1, 154, 7105, Inicio, Fim, Model.TipoExportacao.SFTP, "/kn/ap", Ambiente.Normal, GerarComErro.NaoGerarComErro));
            Assert.Equal(0L, valor("select count(*) from public.loteexportacaoedi where grupo = {0}", 705));

            // Normal still yields the file. Its non-zero SequenciaLog is the batch number quoted
            // in the warning comment.
            var comErro = Assert.Single(ap.GerarXmlAP(705, 1, 1, 154, 7105, Inicio, Fim, Model.TipoExportacao.SFTP, "/kn/ap", Ambiente.Normal, GerarComErro.Normal));
            Assert.NotEqual(0, comErro.SequenciaLog);
            Assert.Contains("CONSULTE O LOTE " + comErro.SequenciaLog + " NO RELATORIO", comErro.Xml.InnerXml);
            // Two logs: the missing AccountCode with type 4, and the waybill still pending in
            // ACCRUAL with type 3.
            Assert.Equal("1:4:Invoice.UBLExtension.UBLExtension.ExtensionContent.ApInvoiceHeaderInfo.AccountCode é obrigatório.|2:3:Afretamento possui documentos pendentes de envio no ACCRUAL",
                valor("select string_agg(sequencialog || ':' || tipovalidacao || ':' || descricao, '|' order by sequencialog) from public.loteexportacaoedilog where grupo = {0}", 705));
            // min returns the value for the first log row and fails the fact if another row
            // differs.
            Assert.Equal("Empresa: 1, Filial: 1, Documento: 154, Numero/Sequencia: 7105, CNPJ/CPF/Codigo: 22333444000155", valor("select min(complemento) from public.loteexportacaoedilog where grupo = {0}", 705));
            Assert.Equal(0L, valor("select count(*) from public.loteexportacaoedi_registro where grupo = {0}", 705));

            var apoio = new Apoio();
            apoio.GravaErroDeParaAccountCode(705, 1, "22333444000155");
            // Calling it twice still leaves a single pending row, so the same CNPJ and type are
            // not duplicated.
            apoio.GravaErroDeParaAccountCode(705, 1, "22333444000155");
            Assert.Equal("22333444000155|1", valor("select string_agg(cnpjcpfcodigo || '|' || tipo, ',') from public.deparapendenteacon where grupo = {0}", 705));

            // Mapping both CNPJs lets the waybill's GL voucher go out, and that export is what
            // clears the accrual error.
            Banco.executa("insert into public.deparaacon values (705, 1, '22333444000155', 'CR7105'), (705, 1, '11222333000144', 'CR705')");
            Assert.Single(new ProcessaGLVoucher().GerarXml(705, 1, 1, 7005, Inicio, Fim, Model.TipoExportacao.FTP, "/kn/gl", Ambiente.Integracao, GerarComErro.Gerar));
            var linhas = ap.GetDadosFncAP(705, 1, 1, 154, 7105, Inicio, Fim);
            // Distinct folds the two lines into one string. Each now reports the accrual batch,
            // CR7105 and the 150.50 total.
            Assert.Equal("True|CR7105|150.50", string.Join("|", linhas.Select(l => l.PossuiLoteAccrual + "|" + l.AccountCode + "|" + l.LCYAmountTot).Distinct()));

            // With both errors cleared, the filter that dropped the document before now lets its
            // file through with SequenciaLog 0.
            var semErro = Assert.Single(ap.GerarXmlAP(705, 1, 1, 154, 7105, Inicio, Fim, Model.TipoExportacao.SFTP, "/kn/ap", Ambiente.Normal, GerarComErro.NaoGerarComErro));
            Assert.Equal(0, semErro.SequenciaLog);
            // The record keeps the waybill link from documentoAP: number 7005 and the trailing 3.
            Assert.Equal("7005|3", valor("select numerosequenciadocumento1 || '|' || numerosequenciaitemitem from public.loteexportacaoedi_registro where grupo = {0} and ediexportacao = 719", 705));
        }

        [Fact]
        public void filaDeExportacaoDesfazTudoQuandoUmArquivoFalha()
        {
            limpa(706);
            var xml = new XmlDocument();
            xml.LoadXml("<GLVoucher/>");
            // The second file has no name, so queuing it fails after the first file has already
            // been handled.
            var arquivos = new[]
            {
                new DadosXmlExportacao { NomeArquivo = "primeiro.xml", Xml = xml },
                new DadosXmlExportacao { NomeArquivo = null, Xml = xml },
            };

            // Passing the assertion only requires that some exception is thrown.
            Assert.ThrowsAny<Exception>(() => new Apoio().AdicionarFilaExportacao(706, 1, 1, 1, "127.0.0.1", 21, "/kn", "u", "s", arquivos, "GL", true));

            Assert.Equal(0L, valor("select count(*) from arquivo.exportacaoarquivo where grupo = {0}", 706));
            // The binary name is stored without ".xml". Finding neither row shows the first file
            // was rolled back together with the failing one.
            Assert.Equal(0L, Banco.valor("select count(*) from arquivo.exportacaoarquivoarquivobinario where nomearquivo = 'primeiro'"));
        }
    }
}
