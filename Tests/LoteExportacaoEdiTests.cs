/*
 * Takes one EDI export batch for group 631 through Sequence, Incluir, Select and Atualizar in the
 * BLL classes. The batch's log and document-record rows go through the same steps. Each write is
 * checked with a raw query on the table behind it.
 */
using System;
using Xunit;

namespace Tests
{
    [Collection("banco")]
    public class LoteExportacaoEdiTests
    {
        [Fact]
        public void loteGuardaLogERegistroAchadoPeloDocumentoQuandoEnviado()
        {
            // Log and record rows are removed before the batch rows of the same group.
            Banco.executa("delete from public.loteexportacaoedilog where grupo = 631; delete from public.loteexportacaoedi_registro where grupo = 631; delete from public.loteexportacaoedi where grupo = 631");
            var lotes = new BLL.LoteExportacaoEdi();
            int sequencia = lotes.Sequence(631, 1);
            // Sequence hands out the next number and advances on every call, so a second call
            // returns one more.
            Assert.Equal(sequencia + 1, lotes.Sequence(631, 1));

            lotes.Incluir(new Model.LoteExportacaoEdi() { grupo = 631, empresa = 1, sequencia = sequencia, filial = 2, unidade = 3, usuarioInclusao = 7, nomeArquivo = "lote.txt", origem = 3, tipoGeracao = 1, tipoArquivo = "EDI", situacao = 1 });
            Model.LoteExportacaoEdi lote = lotes.Select(631, 1, sequencia);
            lote.situacao = 2;
            lotes.Atualizar(lote);
            // concat_ws joins the name and the updated situacao, so one value proves both survived
            // the update.
            Assert.Equal("lote.txt|2", Banco.valor("select concat_ws('|', nomearquivo, situacao) from public.loteexportacaoedi where grupo = 631 and sequencia = " + sequencia));

            var logs = new BLL.LoteExportacaoEdiLog();
            logs.Incluir(new Model.LoteExportacaoEdiLog() { Grupo = 631, Empresa = 1, Sequencia = sequencia, SequenciaLog = 1, TipoValidacao = 1, Descricao = "gerado" });
            Model.LoteExportacaoEdiLog log = logs.Select(631, 1, sequencia, 1);
            log.Complemento = "sem erros";
            logs.Atualizar(log);
            Assert.Equal("gerado|sem erros", Banco.valor("select concat_ws('|', descricao, complemento) from public.loteexportacaoedilog where grupo = 631 and sequencia = " + sequencia));

            var registros = new BLL.LoteExportacaoEdiRegistro();
            DateTime emissao = new DateTime(2026, 2, 3);
            registros.Incluir(new Model.LoteExportacaoEdiRegistro() { Grupo = 631, Empresa = 1, Sequencia = sequencia, SequenciaRegistro = 1, GrupoDocumento = 631, EmpresaDocumento = 1, FilialDocumento = 2, UnidadeDocumento = 3, DtEmissaoDocumento = emissao, DiferenciadorNumeroDocumento = 0, SerieDocumento = 1, NumeroSequenciaDocumento = 55, SituacaoEnvio = "P", CancelamentoEnviado = 2 });
            // While SituacaoEnvio is "P", the document key lookup finds nothing.
            Assert.Null(registros.SelectChaveDocumento(631, 1, 2, 3, emissao, 0, 1, 55));

            Model.LoteExportacaoEdiRegistro registro = registros.Select(631, 1, sequencia, 1);
            registro.SituacaoEnvio = "E";
            registros.Atualizar(registro);
            // After SituacaoEnvio becomes "E", the same key lookup returns the record, sequence 1.
            Assert.Equal(1, registros.SelectChaveDocumento(631, 1, 2, 3, emissao, 0, 1, 55).SequenciaRegistro);
        }
    }
}
