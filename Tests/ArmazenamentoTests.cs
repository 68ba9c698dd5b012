/*
 * Tests, all under grupo 403, for moving stored binaries to an external storage configuration,
 * logging synchronisations and finding files by type. binario fixes company, branch, unit and
 * series, so each test varies only type, number and content.
 */
using System;
using System.Text;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Stored files moved to an external storage and the record of their synchronisation (grupo 403).
    /// </summary>
    [Collection("banco")]
    public class ArmazenamentoTests
    {
        /// <summary>
        /// Returns what inserir returns, and the tests use its id for later lookups; the file name
        /// is "dacte" plus numero.
        /// </summary>
        private static Model.Arquivo.ArquivoBinario binario(int tipo, int numero, string conteudo)
        {
            return new BLL.Arquivo.ArquivoBinario().inserir(new Model.Arquivo.ArquivoBinario() { dtinc = DateTime.Now, tipoArquivo_id = tipo, grupo = 403, empresa = 1, filial = 2, unidade = 3, diferenciadorNumero = 0, serie = 1, numeroSequencia = numero, nomeArquivo = "dacte" + numero, extensao = "pdf", conteudoArquivo = Encoding.UTF8.GetBytes(conteudo) });
        }

        [Fact]
        public void moveOArquivoParaOArmazenamentoERegistraASincronizacao()
        {
            var configuracoes = new BLL.Arquivo.ConfiguracaoArmazenamento();
            // The -5 given as id is not kept: the assertion expects a positive id assigned on
            // insert.
            Model.Arquivo.ConfiguracaoArmazenamento configuracao = configuracoes.inserir(new Model.Arquivo.ConfiguracaoArmazenamento() { id = -5, configuracaovalidada = 2 });
            Assert.True(configuracao.id > 0);
            // The validation update stores the main directory id, which the next line reads back.
            configuracoes.AtualizarConfiguracaoValidada(new Model.Arquivo.ConfiguracaoArmazenamento() { id = configuracao.id, configuracaovalidada = 1, iddiretorioprincipal = "raiz-403" });
            Assert.Equal("raiz-403", configuracoes.buscaPorId(configuracao.id).iddiretorioprincipal);

            var arquivos = new BLL.Arquivo.ArquivoBinario();
            Model.Arquivo.ArquivoBinario arquivo = binario(7, 4031, "conteudo movido");
            arquivos.AtualizarConfiguracaoArmazenamento(new Model.Arquivo.ArquivoBinario() { id = arquivo.id, tipoarmazenamento = 2, idconfiguracaoarmazenamento = (int)configuracao.id, caminhoarmazenamento = "raiz-403/dacte4031.pdf" });
            Model.Arquivo.ArquivoBinario movido = arquivos.buscaPorId(arquivo.id);
            // After the move the bytes are cleared from the row, while type, configuration, path
            // and file name are kept.
            Assert.Null(movido.conteudoArquivo);
            Assert.Equal("2 " + configuracao.id + " raiz-403/dacte4031.pdf dacte4031", movido.tipoarmazenamento + " " + movido.idconfiguracaoarmazenamento + " " + movido.caminhoarmazenamento + " " + movido.nomeArquivo);

            var sincronizacoes = new BLL.Arquivo.ArmazenamentoSincronizacao();
            Model.Arquivo.ArmazenamentoSincronizacao sincronizacao = sincronizacoes.inserir(new Model.Arquivo.ArmazenamentoSincronizacao() { situacao = 1 });
            // The update sets situation, message and processing time on the row that was inserted
            // with situacao 1.
            sincronizacoes.AtualizarSituacaoRegistro(new Model.Arquivo.ArmazenamentoSincronizacao() { id = sincronizacao.id, situacao = 2, mensagemretorno = "1 arquivo sincronizado", dtprocessamento = new DateTime(2026, 4, 5) });
            Model.Arquivo.ArmazenamentoSincronizacao lida = sincronizacoes.buscaPorId(sincronizacao.id);
            // "/" in a custom format is the current culture's date separator, so the expected text
            // assumes a culture that uses "/".
            Assert.Equal("2 1 arquivo sincronizado 04/05/2026", lida.situacao + " " + lida.mensagemretorno + " " + lida.dtprocessamento.Value.ToString("MM/dd/yyyy"));

            // Cleanup deletes both rows; the later buscaPorId calls return null rather than
            // throwing.
            sincronizacoes.ExcluirRegistro(lida);
            arquivos.ExcluirRegistro(arquivo.id);
            Assert.Null(sincronizacoes.buscaPorId(sincronizacao.id));
            Assert.Null(arquivos.buscaPorId(arquivo.id));
        }

        [Fact]
        public void arquivoDigitalSincronizadoELidoDoArquivoGuardado()
        {
            Banco.executa("delete from public.arquivodigital where grupo = 403");
            // The insert returns the database-assigned sequencia, and the cast assumes it comes
            // back as Int32.
            int sequencia = (int)Banco.valor("insert into public.arquivodigital (grupo, empresa, tipoarquivodigital, nomearquivo, dtarquivo, arquivo) values (403, 1, 12, 'logo.png', now(), 'antes') returning sequencia");
            var digitais = new BLL.ArquivoDigital();
            Assert.Equal("antes", Encoding.UTF8.GetString(digitais.ArquivoDigitalRetornar(sequencia).arquivo));

            Model.Arquivo.ArquivoBinario guardado = binario(12, 4032, "depois");
            // Linking the row to a binary moves its content: the row's own arquivo becomes null,
            // and ArquivoDigitalRetornar then returns the binary's bytes under the original name.
            digitais.AtualizarSituacaoSincronizacaoArquivoBinario(new Model.ArquivoDigital() { sequencia = sequencia, idarquivobinario = guardado.id });

            Model.ArquivoDigital lido = digitais.buscaPorId(sequencia);
            Assert.Null(lido.arquivo);
            Assert.Equal(guardado.id, lido.idarquivobinario);
            Model.FuncaoSchema.Saida.ArquivoDigitalRetornar retorno = digitais.ArquivoDigitalRetornar(sequencia);
            Assert.Equal("logo.png depois", retorno.nomeArquivo + " " + Encoding.UTF8.GetString(retorno.arquivo));
            // An unknown sequencia gives null rather than an empty result.
            Assert.Null(digitais.ArquivoDigitalRetornar(-1));
        }

        [Fact]
        public void logoEDacteSaoBuscadosPeloTipoDoArquivo()
        {
            // Clears the grupo 403 binaries so the lookups by type see only the three inserted
            // here.
            Banco.executa("delete from arquivo.arquivobinario where grupo = 403");
            var arquivos = new BLL.Arquivo.ArquivoBinario();
            Model.Arquivo.ArquivoBinario dacte = binario(1, 4033, "dacte");
            binario(7, 4034, "outro tipo");
            // Type 3 with numero 0 is what buscaLogoEmpresa finds for grupo 403, empresa 1.
            Model.Arquivo.ArquivoBinario logo = binario(3, 0, "logo");

            Assert.Equal(dacte.id, arquivos.buscaDACTEConhecimento(403, 1, 2, 3, 0, 1, 4033).id);
            // Number 4034 exists but has type 7, so the DACTE lookup, which matched type 1 for
            // 4033, returns null.
            Assert.Null(arquivos.buscaDACTEConhecimento(403, 1, 2, 3, 0, 1, 4034));
            Assert.Equal(logo.id, arquivos.buscaLogoEmpresa(403, 1).id);
            // Empresa 2 has no binaries, so no logo is found.
            Assert.Null(arquivos.buscaLogoEmpresa(403, 2));
        }
    }
}
