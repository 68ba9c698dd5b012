/*
 * Runs the proof-of-delivery import for grupo 405 against the database. The constructor reseeds
 * one CT-e, number 5001, with two notas (7001 and 7002). Each test writes a temp file whose name
 * carries the 44-character key, sometimes prefixed by an occurrence code and a date, and passes it
 * to Comprovante.importa through the importa helper. The assertions then read the returned
 * RetornoProcessamentoArquivo and the rows in arquivo.arquivobinario,
 * public.conhecimento_notafiscal and public.ocorrencia. The class shares the database with the
 * other classes in the banco collection, so xUnit runs them one at a time.
 */
using System;
using System.IO;
using Model.EdiImportacao;
using Model.Enums;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Proof-of-delivery images: the CT-e is found from the key in the file name, occurrences are
    /// recorded when the name asks for them, the image is stored and the proof date stamped (grupo 405).
    /// </summary>
    [Collection("banco")]
    public class ComprovanteTests
    {
        /// <summary>
        /// Has 44 digits, the length the error test shows the name must have. The digits 5001
        /// appear in it, and replacing them gives a key that no seeded CT-e matches.
        /// </summary>
        private const string Chave = "35260512345678000199570010000050011000050010";
        /// <summary>
        /// Small PNG image turned into bytes with Convert.FromBase64String; its stored size and
        /// dimensions are checked in the first test.
        /// </summary>
        private const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAAEElEQVR4nGP4z8AAQQxwFgBB0gX7h/C5SAAAAABJRU5ErkJggg==";

        /// <summary>
        /// xUnit builds a new instance for every test, so this cleanup and seed run before each one
        /// and every test starts from the same rows. Deleting the size parameter here also clears a
        /// limit left behind by an interrupted run.
        /// </summary>
        public ComprovanteTests()
        {
            // The rows that refer to the CT-e (occurrences, binary files, notas) are deleted
            // before the CT-e and the filial themselves. Service 440 and service 25 are inserted
            // with on conflict do nothing, so repeated runs don't fail on them.
            Banco.executa("insert into manutencao.gerenciamentoservico (codigoservico, nome) values (440, 'ServicoJ4'), (25, 'Comprovante') on conflict do nothing; " +
                "delete from manutencao.gerenciamentoservico_parametro where codigoservico = 25 and nomeparametro = 'TamanhoArquivoComprovante'; " +
                "delete from public.ocorrencia where grupo = 405; delete from arquivo.arquivobinario where grupo = 405; " +
                "delete from public.conhecimento_notafiscal where grupo = 405; delete from public.conhecimento where grupo = 405; delete from public.filial where grupo = 405; " +
                "insert into public.filial (grupo, empresa, codigo, cnpj) values (405, 1, 2, '12345678000199'); " +
                "insert into public.conhecimento (tipodocumento, grupo, empresa, filial, unidade, diferenciadornumerosequencia, serie, numerosequencia, codigousuario, cnpjcpfcodigopagadorfrete) " +
                "values (6, 405, 1, 2, 3, 0, 1, 5001, 9, '12345678000199'); " +
                "insert into public.conhecimento_notafiscal (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, sequencianotafiscal, numeronotafiscal, serienotafiscal) " +
                "values (405, 1, 2, 3, 0, 1, 5001, 1, 7001, '1'), (405, 1, 2, 3, 0, 1, 5001, 2, 7002, '2')");
            // Logger.Logger.service is static and shared by every test; it is set to service 440,
            // which the statement above inserts.
            Logger.Logger.service = new Logger.Util.Service() { codigo = 440, nome = "ServicoJ4" };
        }

        private static FileInfo arquivo(string nome, byte[] conteudo)
        {
            // Each call gets its own GUID-named directory, so the file can carry exactly the name
            // a test needs (for example, the bare key) without clashing with earlier runs.
            string caminho = Path.Combine(Path.GetTempPath(), "j4-" + Guid.NewGuid().ToString("N"), nome);
            Directory.CreateDirectory(Path.GetDirectoryName(caminho));
            File.WriteAllBytes(caminho, conteudo);
            return new FileInfo(caminho);
        }

        private static RetornoProcessamentoArquivo importa(FileInfo arquivo)
        {
            // The grupo/empresa/filial/unidade 405/1/2/3 and the CNPJ match the seeded filial. The
            // 9 shows up later as usuariocomprovantedigital.
            return new BLL.PelvivioImportacao.Comprovante().importa(405, 1, 2, 3, "12345678000199", null, 9, 1, arquivo);
        }

        [Fact]
        public void importaAImagemDoComprovantePelaChaveDoNome()
        {
            RetornoProcessamentoArquivo retorno = importa(arquivo(Chave + ".png", Convert.FromBase64String(Png)));

            // A successful import is expected to report WARNIGS, not SUCCESS, with no error text.
            Assert.Equal(SituacaoArquivo.WARNIGS, retorno.situacaoArquivo);
            Assert.Null(retorno.erroImportacao);
            Assert.Equal(5001, Assert.Single(retorno.documento).NumeroSequencia);
            Assert.Equal(Chave + ".png", retorno.identificadorIntercambio);
            // The stored row carries the CT-e's key columns. The file name is split into
            // nomearquivo without the extension and extensao "png", followed by the size, height
            // and width recorded for the image.
            Assert.Equal("105 6 405/1/2/3/0/1/5001 " + Chave + " png 73 2 3", Banco.valor("select tipoarquivo || ' ' || tipodocumento || ' ' || grupo || '/' || empresa || '/' || filial || '/' || unidade || '/' || diferenciadornumero || '/' || serie || '/' || numerosequencia || ' ' || nomearquivo || ' ' || extensao || ' ' || tamanho || ' ' || altura || ' ' || largura from arquivo.arquivobinario where id = " + retorno.idArquivoBinario));
            // Both notas of the CT-e get the proof date (within the last hour) and user 9, and a
            // plain key name records no occurrence.
            Assert.Equal(2L, Banco.valor("select count(*) from public.conhecimento_notafiscal where grupo = 405 and dtcomprovantedigital >= now() - interval '1 hour' and usuariocomprovantedigital = 9"));
            Assert.Equal(0L, Banco.valor("select count(*) from public.ocorrencia where grupo = 405"));
        }

        [Fact]
        public void nomeDeOcorrenciaGravaUmaOcorrenciaPorNotaEGuardaAImagem()
        {
            // The name pattern is occurrence code, then the date as ddMMyyyy, then the key: 91 and
            // 15072025 become ocorrencia 91 and dtocorrencia 2025-07-15.
            RetornoProcessamentoArquivo retorno = importa(arquivo("91_15072025_" + Chave + ".png", Convert.FromBase64String(Png)));

            Assert.Equal(SituacaoArquivo.WARNIGS, retorno.situacaoArquivo);
            // One occurrence per nota of the CT-e, ordered by nota number, each with its series in
            // parametrosadicionais.
            Assert.Equal("7001 91 6 2025-07-15 00:00:00 1 1|7002 91 6 2025-07-15 00:00:00 2 1", Banco.valor("select string_agg(numeronotafiscal || ' ' || ocorrencia || ' ' || tipodocumento || ' ' || dtocorrencia || ' ' || (parametrosadicionais->>'serienotafiscalocorreauto') || ' ' || tipoinclusao, '|' order by numeronotafiscal) from public.ocorrencia where grupo = 405"));
            // Only the extension is stripped; the occurrence prefix stays in nomearquivo.
            Assert.Equal("91_15072025_" + Chave, Banco.valor("select nomearquivo from arquivo.arquivobinario where id = " + retorno.idArquivoBinario));
        }

        [Fact]
        public void conhecimentoPelaChaveENotaPelaChaveDaNfe()
        {
            // Gives the second nota an NF-e key so it can be found by that key.
            Banco.executa("update public.conhecimento_notafiscal set chaveacessonfe = '3526051234567800019955001000007002' where grupo = 405 and sequencianotafiscal = 2");

            Assert.Equal(5001, new BLL.Conhecimento().BuscaPorChave(Chave).NumeroSequencia);
            // A key that matches no CT-e yields null rather than an exception.
            Assert.Null(new BLL.Conhecimento().BuscaPorChave("0"));
            Assert.Equal(7002, new BLL.Conhecimento_NotaFiscal().BuscaNotaPkConhecimentoChaveAcessoNF(405, 1, 2, 3, 0, 1, 5001, "3526051234567800019955001000007002").NumeroNotaFiscal);
            // The same NF-e key under CT-e number 5002, which does not exist, yields null, so the
            // search needs both the CT-e key columns and the NF-e key.
            Assert.Null(new BLL.Conhecimento_NotaFiscal().BuscaNotaPkConhecimentoChaveAcessoNF(405, 1, 2, 3, 0, 1, 5002, "3526051234567800019955001000007002"));
        }

        [Fact]
        public void nomeSemChaveDocumentoDesconhecidoArquivoGrandeOuNaoGuardadoSaoErro()
        {
            // A name without the 44-character key fails before any lookup.
            RetornoProcessamentoArquivo curto = importa(arquivo("comprovante.png", Convert.FromBase64String(Png)));
            Assert.Equal(SituacaoArquivo.ERROR, curto.situacaoArquivo);
            Assert.StartsWith("Não do nome do arquivo não possui 44 caracteres.", curto.erroImportacao);

            // Replace changes every 5001 in the key, so the name is still 44 digits long but
            // points at no seeded CT-e.
            RetornoProcessamentoArquivo desconhecido = importa(arquivo(Chave.Replace("5001", "5999") + ".png", Convert.FromBase64String(Png)));
            Assert.Equal(SituacaoArquivo.ERROR, desconhecido.situacaoArquivo);
            Assert.StartsWith("Não foi encontrado o documento", desconhecido.erroImportacao);

            // Sets the size limit of service 25 to '1'. The 2048 zero bytes are rejected against
            // it, and the parameter is removed before the assertions so a failing assertion can't
            // leave it behind.
            Banco.executa("insert into manutencao.gerenciamentoservico_parametro (codigoservico, nomeparametro, valorparametro) values (25, 'TamanhoArquivoComprovante', '1')");
            RetornoProcessamentoArquivo grande = importa(arquivo(Chave + ".pdf", new byte[2048]));
            Banco.executa("delete from manutencao.gerenciamentoservico_parametro where codigoservico = 25 and nomeparametro = 'TamanhoArquivoComprovante'");
            Assert.Equal(SituacaoArquivo.ERROR, grande.situacaoArquivo);
            Assert.StartsWith("Tamanho do arquivo informado maior do que o permitido.", grande.erroImportacao);

            // A NOT VALID check doesn't look at existing rows but rejects every new grupo 405 row,
            // so saving the image fails. It is dropped before the assertions for the same reason.
            Banco.executa("alter table arquivo.arquivobinario add constraint j4_naoguarda check (grupo <> 405) not valid");
            RetornoProcessamentoArquivo naoGuardado = importa(arquivo(Chave + ".png", Convert.FromBase64String(Png)));
            Banco.executa("alter table arquivo.arquivobinario drop constraint j4_naoguarda");
            Assert.Equal(SituacaoArquivo.ERROR, naoGuardado.situacaoArquivo);
            Assert.Equal("Ocorreu um erro ao salvar o comprovante no arquivo binário.", naoGuardado.erroImportacao);

            // None of the four failures leaves a binary row or a stamped proof date; a failed save
            // does not stamp the notas.
            Assert.Equal(0L, Banco.valor("select count(*) from arquivo.arquivobinario where grupo = 405"));
            Assert.Equal(0L, Banco.valor("select count(*) from public.conhecimento_notafiscal where grupo = 405 and dtcomprovantedigital is not null"));
        }
    }
}
