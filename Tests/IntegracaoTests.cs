/*
 * Exercises the integration business classes against the shared database. The constructor deletes
 * the rows these tests own: ids 8100 to 8199, access keys starting with "8100", xmlintegracao id
 * 8100 and group 810. Each fact therefore starts from the same state. A fact writes through the
 * business classes and reads the result back through them or with raw SQL. The company setup, the
 * CNPJ and the generated NF-e XML come from DocumentosTests helpers. The "banco" collection keeps
 * these facts from running in parallel with the other database tests.
 */
using System;
using System.Linq;
using BLL.Integracao;
using Xunit;
using Situacao = Model.Enums.Integracao.Situacao;

namespace Tests
{
    /// <summary>
    /// Issue 10: the electronic-document integration queue, the XML export, the waybill made from an
    /// NF-e and the NFS-e XML import.
    /// </summary>
    [Collection("banco")]
    public class IntegracaoTests
    {
        /// <summary>
        /// xUnit builds a new instance for every fact, so this cleanup runs before each one.
        /// </summary>
        public IntegracaoTests()
        {
            DocumentosTests.preparaEmpresa();
            // Child rows are deleted before their parents: the compositions before the integration
            // documents, and the waybill-invoice links before the waybills.
            Banco.executa(@"delete from integracao.documentointegracaocomposicao where id between 8100 and 8199;
                delete from integracao.documentointegracao where id between 8100 and 8199;
                delete from integracao.cadastrointegracao where id between 8100 and 8199;
                delete from integracao.notafiscalbaixada where chaveacesso like '8100%';
                delete from integracao.xmlintegracao where id = 8100;
                delete from public.conhecimento_notafiscal where grupo = 810; delete from public.conhecimento where grupo = 810;
                delete from public.xmldocumentoeletronico where grupo = 810;");
        }

        [Fact]
        public void filaDeIntegracaoGuardaEAtualizaOsDocumentos()
        {
            // Registration 8101 is active with no end date, 8102 is inactive with an end date
            // already past, and 8103 is inactive with an end date still ahead. The assertion below
            // expects buscar to list 8101 and 8103 but not 8102. Both composition rows point at
            // document 8101, so buscarComposicao should return 2.
            Banco.executa(@"insert into integracao.cadastrointegracao (id, ativoinativo, dtinativo) values
                (8101, 1, null), (8102, 2, now() - interval '1 day'), (8103, 2, now() + interval '1 day');
                insert into integracao.documentointegracaocomposicao (id, iddocumentointegracao) values (8101, 8101), (8102, 8101);");
            var documentos = new DocumentoIntegracao();

            documentos.inserir(new Model.Integracao.DocumentoIntegracao() { id = 8101, idCadastroIntegracao_id = 8101, situacao = (Situacao)1 });
            // Moves document 8101 from situacao 1 to 2. The change is checked through
            // buscarPorTipo (found under 2, absent under 1) and directly in the table.
            documentos.atualizaDocumento(new Model.Integracao.DocumentoIntegracao() { id = 8101, situacao = (Situacao)2 });
            // The key is 4 + 40 = 44 characters and starts with "8100", so the constructor's like
            // '8100%' delete removes it on the next run.
            new NotaFiscalBaixada().inserir(new Model.Integracao.NotaFiscalBaixada() { chaveAcesso = "8100" + new string('1', 40) });
            new XmlIntegracao().inserir(new Model.Integracao.XmlIntegracao() { id = 8100 });

            // Only this test's id range is kept, because other rows in the table do not belong to
            // these facts.
            var ativos = new CadastroIntegracao().buscar().Select(c => c.id).Where(id => id > 8100 && id < 8200);
            Assert.Equal(new long[] { 8101, 8103 }, ativos.OrderBy(id => id));
            // Id 8199 is never inserted, so the lookup is expected to return null rather than
            // throw.
            Assert.Null(new CadastroIntegracao().buscaPorId(8199));
            Assert.Equal(8101, documentos.buscarPorTipo(8101, (Situacao)2).Single().id);
            Assert.Empty(documentos.buscarPorTipo(8101, (Situacao)1));
            Assert.Equal(2, Banco.valor("select situacao from integracao.documentointegracao where id = 8101"));
            Assert.Equal(2, documentos.buscarComposicao(8101).Count);
            Assert.NotNull(new NotaFiscalBaixada().buscarPorChave("8100" + new string('1', 40)));
            Assert.Equal(1L, Banco.valor("select count(*) from integracao.xmlintegracao where id = 8100"));
        }

        [Fact]
        public void xmlDaNotaFiscalGeraOConhecimento()
        {
            string chave;
            // Builds the NF-e XML for number 4201 and returns its 44-character access key through
            // the out parameter.
            string xml = DocumentosTests.notaFiscal(4201, out chave);
            // Stores the XML as document type 55 for group 810, company 1, branch 3. That type is
            // what buscaXML is queried with below.
            new BLL.XmlDocumentoEletronico().importaXmlDocumentoEletronico(new Model.XmlDocumentoEletronico() { Grupo = 810, Empresa = 1, Filial = 3, TipoDocumento = 55, dtinc = DateTime.Now, conteudoXml = xml }, true);
            var documentos = new DocumentoIntegracao();

            Assert.Equal(xml, documentos.buscaXML(55, chave, 1).conteudoXml);
            // The same key under type 57 must find nothing, so buscaXML filters on the document
            // type as well as the key.
            Assert.Null(documentos.buscaXML(57, chave, 1));
            // The fifth argument, 5, ends up as codigousuario and 777 as the waybill number. The
            // later queries filter on serie 1 and numerosequencia 777.
            Assert.NotNull(documentos.importaXML(810, 1, 3, 1, 5, chave, false, true, false, null, null, null, 1, 777, null));

            // Shared from-clause that selects the single waybill this fact creates.
            string conhecimento = " from public.conhecimento where grupo = 810 and empresa = 1 and filial = 3 and serie = 1 and numerosequencia = 777";
            // The sender is the issuing CNPJ and the goods total 1500.50, both taken from the NF-e
            // XML. The 5 is the user code passed to importaXML.
            Assert.Equal(Cnpj() + "/98765432000110/1500.50/5", Banco.valor("select remetente || '/' || destinatario || '/' || valortotalmercadoria || '/' || codigousuario" + conhecimento));
            Assert.Equal("4201/" + chave, Banco.valor("select numeronotafiscal || '/' || chaveacessonfe from public.conhecimento_notafiscal where grupo = 810 and numero = 777"));
            // Builds a 44-digit CT-e access key: the prefix, the CNPJ, model 57, series 001,
            // number 777 padded to nine digits, emission type 1, code 00000777 and a final digit.
            // BuscaPorChave must resolve it to waybill 777.
            string chaveCte = "3526" + "01" + Cnpj() + "57" + "001" + "000000777" + "1" + "00000777" + "0";
            Assert.Equal(777, new BLL.Cadastro().BuscaPorChave(chaveCte).NumeroSequencia);
        }

        private static string Cnpj()
        {
            return DocumentosTests.Cnpj;
        }

        [Fact]
        public void notaJaUsadaOuSemXmlNaoGeraConhecimento()
        {
            string chave;
            // No TipoDocumento is set here; the XML is still found by importaXML through its
            // access key.
            new BLL.XmlDocumentoEletronico().importaXmlDocumentoEletronico(new Model.XmlDocumentoEletronico() { Grupo = 810, Empresa = 1, Filial = 3, dtinc = DateTime.Now, conteudoXml = DocumentosTests.notaFiscal(4202, out chave) }, true);
            var documentos = new DocumentoIntegracao();
            // The first import consumes the invoice and creates a waybill.
            documentos.importaXML(810, 1, 3, 1, 5, chave, false, true, false, null, null, null, 1, null, null);

            // A second import with the same key and the same flags is refused with null, because
            // the invoice is already linked.
            Assert.Null(documentos.importaXML(810, 1, 3, 1, 5, chave, false, true, false, null, null, null, 1, null, null));
            // A key with no stored XML also yields null instead of an exception.
            Assert.Null(documentos.importaXML(810, 1, 3, 1, 5, "3526" + new string('9', 40), false, true, false, null, null, null, 1, null, null));
            // The only change from the refused call is the third boolean set to true, and with it
            // a second waybill is created for the same invoice.
            Assert.NotNull(documentos.importaXML(810, 1, 3, 1, 5, chave, false, true, true, null, null, null, 1, null, null));
            // After one refused and one accepted repeat, both the links and the waybills of group
            // 810 number 2.
            Assert.Equal(2L, Banco.valor("select count(*) from public.conhecimento_notafiscal where grupo = 810 and chaveacessonfe = '" + chave + "'"));
            Assert.Equal(2L, Banco.valor("select count(*) from public.conhecimento where grupo = 810"));
        }

        [Fact]
        public void xmlDeNfseEImportado()
        {
            // A minimal NFS-e in the ABRASF layout: number 202, service value 350.75 and the
            // provider CNPJ.
            string nfse = "<CompNfse xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Nfse><InfNfse><Numero>202</Numero><DataEmissao>2026-02-03T09:15:00</DataEmissao>"
                + "<Servico><Valores><ValorServicos>350.75</ValorServicos></Valores></Servico>"
                + "<PrestadorServico><IdentificacaoPrestador><Cnpj>" + Cnpj() + "</Cnpj></IdentificacaoPrestador></PrestadorServico></InfNfse></Nfse></CompNfse>";
            var bll = new XmlImportacaoNfse();

            // Insert stores only the raw XML and returns the new row id. The parsed columns are
            // filled by ImportarXml.
            long id = bll.Insert(new Model.Integracao.XmlImportacaoNfse() { conteudoXml = nfse });
            // ImportarXml loads the row by id, reads the fields from the XML and sets
            // dtimportacao. The query below requires dtimportacao to be not null.
            bll.ImportarXml(id);

            // The "|| ''" turns the emission timestamp into text so it can be compared as a
            // string.
            Assert.Equal("202/" + Cnpj() + "/350.75/2026-02-03 09:15:00", Banco.valor("select numero || '/' || cnpjprestador || '/' || valorservicos || '/' || dtemissao || '' from integracao.xmlimportacaonfse where dtimportacao is not null and id = " + id));
            // Id -1 does not exist, and the import is expected to throw rather than silently do
            // nothing.
            Assert.ThrowsAny<Exception>(() => bll.ImportarXml(-1));
        }
    }
}
