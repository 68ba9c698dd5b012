/*
 * Checks, against the shared test database, how API tokens pick a company, how third-party NF-e
 * documents are imported, cancelled and queried day by day through an UpDocs stub, and how
 * consultations are kept and found again. The constructor rebuilds grupo 810 before every test,
 * since xUnit creates a new instance per test, and the "banco" collection keeps these tests from
 * running alongside the other database tests. validaToken records grupo, empresa and filial in
 * static members of IxlanorEmpresaConfiguracao, and the row that Importar writes afterwards
 * carries that company, so each test validates before using DocumentoTerceiro. servicoUpDocs
 * points service 811 at the stub, which records every day it is asked for.
 */
using System;
using System.Text;
using BLL.DocumentoEmitidoTerceiro;
using BLL.Ixlanor;
using Logger.Util;
using Servidores;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Issue 10: API tokens of a company, third-party documents (import, cancellation, UpDocs
    /// query through stubs/Servidores/UpDocs) and the kept consultations.
    /// </summary>
    [Collection("banco")]
    public class DocumentosTests
    {
        /// <summary>
        /// Filial CNPJ of grupo 810; its first eight digits equal the CNPJ root stored for empresa
        /// 1.
        /// </summary>
        public const string Cnpj = "81000001000113";
        /// <summary>
        /// Base64 of the CNPJ plus a suffix; the same text is stored as the service token of
        /// configuration 8100, and the CNPJ inside it is what leads validation to the company.
        /// </summary>
        public static readonly string TokenServico = Convert.ToBase64String(Encoding.UTF8.GetBytes(Cnpj + "-servico"));
        /// <summary>
        /// Same form as the service token with a different suffix, stored as the UpDocs token; the
        /// two must differ for the refusal test to tell the token types apart.
        /// </summary>
        public static readonly string TokenUpDocs = Convert.ToBase64String(Encoding.UTF8.GetBytes(Cnpj + "-updocs"));

        /// <summary>
        /// Grupo 810, empresa 1 (CNPJ root 81000001), filial 3 and their configuration 8100.
        /// </summary>
        public static void preparaEmpresa()
        {
            // Deletes before inserting so every test starts from the same rows, whatever the
            // previous one changed. Empresa 2 has another root, 2 in ativoinativo and no filial or
            // configuration, and the refusal test expects a token with its root to be rejected.
            Banco.executa(@"delete from public.empresa where grupo = 810; delete from public.filial where grupo = 810;
                delete from ixlanor.ixlanorempresaconfiguracao where grupo = 810;
                insert into public.empresa (grupo, codigo, cnpj, ativoinativo) values (810, 1, '81000001', 1), (810, 2, '81000009', 2);
                insert into public.filial (grupo, empresa, codigo, cnpj) values (810, 1, 3, '" + Cnpj + @"');
                insert into ixlanor.ixlanorempresaconfiguracao (id, grupo, empresa, tokenacessoservico, tokenacessoupdocs)
                    values (8100, 810, 1, '" + TokenServico + "', '" + TokenUpDocs + "');");
        }

        /// <summary>
        /// An NF-e of the filial of preparaEmpresa with this number; its access key is returned in chave.
        /// </summary>
        public static string notaFiscal(int numero, out string chave)
        {
            // Builds a 44-digit key from fixed pieces, the filial CNPJ and the number padded to
            // nine digits, e.g. 4101 becomes 000004101; the 55 and 001 inside it agree with mod
            // and serie in the XML.
            chave = "3526" + "01" + Cnpj + "55" + "001" + numero.ToString("D9") + "1" + "00001234" + "5";
            // The key appears in the Id attribute of infNFe, and the tests later find the imported
            // row by that same key in chaveacesso.
            return "<nfeProc xmlns=\"http://www.portalfiscal.inf.br/nfe\"><NFe><infNFe Id=\"NFe" + chave + "\" versao=\"4.00\">"
                + "<ide><mod>55</mod><serie>1</serie><nNF>" + numero + "</nNF><dhEmi>2026-01-05T10:00:00-03:00</dhEmi></ide>"
                + "<emit><CNPJ>" + Cnpj + "</CNPJ></emit><dest><CNPJ>98765432000110</CNPJ></dest>"
                + "<total><ICMSTot><vNF>1500.50</vNF></ICMSTot></total></infNFe></NFe></nfeProc>";
        }

        public DocumentosTests()
        {
            // Resets grupo 810 before each test, undoing token changes and deleted filiais left by
            // the previous one.
            preparaEmpresa();
        }

        [Fact]
        public void validaTokenDoServicoEDoUpDocsFixaAEmpresa()
        {
            var bll = new IxlanorEmpresaConfiguracao();

            // Type 1 compares with the stored service token and fixes grupo 810 and empresa 1 in
            // the static members read below.
            Assert.True(bll.validaToken(TokenServico, 1));
            Assert.Equal(810, IxlanorEmpresaConfiguracao.grupo);
            Assert.Equal(1, IxlanorEmpresaConfiguracao.empresa);
            // Type 2 compares with the UpDocs token and also resolves the full CNPJ to filial 3.
            Assert.True(bll.validaToken(TokenUpDocs, 2));
            Assert.Equal(3, IxlanorEmpresaConfiguracao.filial);
            // select() with no id returns the configuration of the company fixed above;
            // select(8100) reads it by id.
            Assert.Equal(TokenUpDocs, bll.select().tokenAcessoUpDocs);
            Assert.Equal(TokenServico, bll.select(8100).tokenAcessoServico);
        }

        [Fact]
        public void tokensQueNaoConferemSaoRecusados()
        {
            var bll = new IxlanorEmpresaConfiguracao();
            // Makes the stored UpDocs token equal to the service token, so the last check below
            // can fail only because of the deleted filial.
            Banco.executa("update ixlanor.ixlanorempresaconfiguracao set tokenacessoupdocs = '" + TokenServico + "' where id = 8100");

            // Type 1 compares with the service token, which the UpDocs token is not.
            Assert.False(bll.validaToken(TokenUpDocs, 1));
            // An unknown type 3 is refused even for a correct token.
            Assert.False(bll.validaToken(TokenServico, 3));
            // Text that is not Base64 gives false rather than an exception.
            Assert.False(bll.validaToken("não é base64", 1));
            // A well-formed token whose CNPJ root belongs to empresa 2, which has no configuration
            // row.
            Assert.False(bll.validaToken(Convert.ToBase64String(Encoding.UTF8.GetBytes("81000009000100-x")), 1));
            Banco.executa("delete from public.filial where grupo = 810");
            // The stored UpDocs token now equals TokenServico, so the comparison itself matches
            // and the false comes from the filial deleted just above.
            Assert.False(bll.validaToken(TokenServico, 2));
        }

        [Fact]
        public void cadaValidacaoFixaSoAEmpresaDoSeuTokenNaSuaThread()
        {
            // Token of a second group, 811, whose configuration holds only an UpDocs token.
            string outroUpDocs = Convert.ToBase64String(Encoding.UTF8.GetBytes("81100001000105-updocs"));
            Banco.executa(@"delete from public.empresa where grupo = 811; delete from public.filial where grupo = 811;
                delete from ixlanor.ixlanorempresaconfiguracao where grupo = 811;
                insert into public.empresa (grupo, codigo, cnpj, ativoinativo) values (811, 1, '81100001', 1);
                insert into public.filial (grupo, empresa, codigo, cnpj) values (811, 1, 5, '81100001000105');
                insert into ixlanor.ixlanorempresaconfiguracao (id, grupo, empresa, tokenacessoupdocs) values (8110, 811, 1, '" + outroUpDocs + "')");
            var bll = new IxlanorEmpresaConfiguracao();

            // Type 2 fixes grupo 811 and filial 5 on this thread.
            Assert.True(bll.validaToken(outroUpDocs, 2));
            // Validating the service token next switches to grupo 810 and sets filial back to 0,
            // as type 1 resolves no filial.
            Assert.True(bll.validaToken(TokenServico, 1));
            Assert.Equal(0, IxlanorEmpresaConfiguracao.filial);

            bool validaNaOutra = false;
            // A validation on a new thread must succeed on its own; Join waits for it before the
            // result is read.
            var outra = new System.Threading.Thread(() => validaNaOutra = new IxlanorEmpresaConfiguracao().validaToken(outroUpDocs, 2));
            outra.Start();
            outra.Join();
            Assert.True(validaNaOutra);
            // Still grupo 810: the other thread's grupo 811 did not leak into this one.
            Assert.Equal(810, bll.select().grupo);
        }

        [Fact]
        public void importaECancelaDocumentoDeTerceiro()
        {
            string chave;
            string xml = notaFiscal(4101, out chave);
            // The row imported next is expected to carry grupo 810, empresa 1 and filial 3, as
            // fixed by this call.
            new IxlanorEmpresaConfiguracao().validaToken(TokenUpDocs, 2);

            new DocumentoTerceiro().Importar(xml);
            // Cancels with a date text, protocol 135 and a reason; the row then holds that date,
            // those values and 1 in cancelardocumentoidee.
            new DocumentoTerceiro().Cancelar(chave, "2026-01-06", 135L, "desacordo");

            string onde = " from public.xmldocumentoeletronico where chaveacesso = '" + chave + "'";
            // Importar is expected to write 14 in tipoinclusao alongside the fixed company.
            Assert.Equal("810/1/3/14", Banco.valor("select grupo || '/' || empresa || '/' || filial || '/' || tipoinclusao" + onde));
            // The XML is stored exactly as given.
            Assert.Equal(xml, Banco.valor("select conteudoxml" + onde));
            Assert.Equal(new DateTime(2026, 1, 6), Banco.valor("select dtcancelamento" + onde));
            Assert.Equal("135/desacordo/1", Banco.valor("select numeroprotocolocancelamento || '/' || motivocancelamento || '/' || cancelardocumentoidee" + onde));
        }

        [Fact]
        public void cancelamentoSemXmlOuSemDataERecusado()
        {
            string chave;
            new IxlanorEmpresaConfiguracao().validaToken(TokenUpDocs, 2);
            new DocumentoTerceiro().Importar(notaFiscal(4102, out chave));

            // A key of the right length that was never imported, so there is no XML to cancel.
            Assert.Throws<ArgumentException>(() => new DocumentoTerceiro().Cancelar("3526" + new string('0', 40), "2026-01-06", null, "x"));
            // An empty cancellation date is refused as well.
            Assert.Throws<ArgumentException>(() => new DocumentoTerceiro().validaDadosCancelamento(chave, ""));
            // Neither refusal touched the imported row, whose flag stays 0.
            Assert.Equal(0, Banco.valor("select cancelardocumentoidee from public.xmldocumentoeletronico where chaveacesso = '" + chave + "'"));
        }

        private static void servicoUpDocs(string url)
        {
            // Replaces service 811's parameters with the single urlUpDocs entry and makes 811 the
            // running service, so the query is sent to the given url.
            Banco.executa(@"delete from manutencao.gerenciamentoservico_parametro where codigoservico = 811;
                insert into manutencao.gerenciamentoservico (codigoservico, nome) values (811, 'UpDocs') on conflict do nothing;
                insert into manutencao.gerenciamentoservico_parametro (codigoservico, nomeparametro, valorparametro) values (811, 'urlUpDocs', '" + url + "')");
            Logger.Logger.service = new Service() { codigo = 811, nome = "UpDocs" };
        }

        [Fact]
        public void consultaDocumentoPedeAoUpDocsCadaDiaDoPeriodo()
        {
            // The stub is built with the CNPJ and the token it expects; using disposes it at the
            // end of the block.
            using (var updocs = new UpDocs(Cnpj, TokenUpDocs))
            {
                servicoUpDocs(updocs.Url);
                new IxlanorEmpresaConfiguracao().validaToken(TokenUpDocs, 2);

                // A three-day period, both ends included; one request goes out per day, in order.
                var r = new DocumentoTerceiro().consultaDocumento(null, Cnpj, "2026-01-02", "2026-01-04");

                Assert.False(r.erro);
                // Dates go out as year, month and day digits with no separators.
                Assert.Equal(new[] { "20260102", "20260103", "20260104" }, updocs.datas);
                // JsonEnvio keeps only the body of the last request, and jsonRetorno the answer
                // for that day, with the date written day/month/year.
                Assert.Equal("{\"data\":\"20260104\"}", r.JsonEnvio);
                Assert.Contains("04/01/2026", r.jsonRetorno);
            }
        }

        [Fact]
        public void consultaDocumentoParaNoPrimeiroErro()
        {
            // A stub expecting another token refuses every request.
            using (var updocs = new UpDocs(Cnpj, "outro segredo"))
            {
                servicoUpDocs(updocs.Url);
                new IxlanorEmpresaConfiguracao().validaToken(TokenUpDocs, 2);

                // The refusal of the first day stops the loop before any date is recorded, and the
                // error carries the HTTP status text.
                var recusado = new DocumentoTerceiro().consultaDocumento(null, Cnpj, "2026-01-02", "2026-01-04");

                Assert.True(recusado.erro);
                Assert.Contains("Unauthorized", recusado.mensagem);
                Assert.Empty(updocs.datas);
            }
            // The company fixed in the first block is still in place on this thread, so this block
            // does not validate again.
            using (var updocs = new UpDocs(Cnpj, TokenUpDocs))
            {
                servicoUpDocs(updocs.Url);
                string hoje = DateTime.Today.ToString("yyyy-MM-dd");

                // From yesterday to two days ahead: yesterday and today are asked, then tomorrow
                // stops the loop with a "Data futura" error, so exactly two dates are recorded.
                var futuro = new DocumentoTerceiro().consultaDocumento(null, Cnpj, DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"), DateTime.Today.AddDays(2).ToString("yyyy-MM-dd"));

                Assert.True(futuro.erro);
                Assert.StartsWith("Data futura", futuro.mensagem);
                Assert.Equal(2, updocs.datas.Count);
            }
        }

        [Fact]
        public void consultasSaoGuardadasEAchadasPelosParametros()
        {
            var bll = new XmlSimConsulta();

            // parse and parametros together are what buscarPorParametros searches on.
            var guardada = bll.inserirRetorno(new Model.Ixlanor.XmlSimConsulta() { parse = "veiculo", parametros = "placa=ABC1D23" });

            // inserirRetorno returns the record with the id the database assigned.
            Assert.True(guardada.id > 0);
            Assert.Equal("placa=ABC1D23", bll.buscaPorId(guardada.id).parametros);
            Assert.Equal(guardada.id, bll.buscarPorParametros("veiculo", "placa=ABC1D23").id);
            // No match gives null rather than an exception.
            Assert.Null(bll.buscarPorParametros("veiculo", "placa=XYZ"));
        }
    }
}
