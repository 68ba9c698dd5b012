/*
 * Stores and reads digital file records. incluir replaces any record for the same pkTabela with a
 * new one tied to an EDI log entry. The sync method later swaps a record's stored bytes for a
 * binary-file id.
 */
namespace BLL
{
    using System;
    using System.Linq;
    using DAL.Repositorio;
    public class ArquivoDigital
    {
        /// <summary>
        /// Returns the record whose sequencia equals the id, or null when none matches.
        /// </summary>
        public Model.ArquivoDigital buscaPorId(int arquivoDigitalId)
        {
            Model.ArquivoDigital arquivoDigital = null;
            using (DAL.Repositorio.ArquivoDigital repositorioArquivoDigital = new DAL.Repositorio.ArquivoDigital())
            {
                arquivoDigital = repositorioArquivoDigital.getWhere(x => x.sequencia == arquivoDigitalId).FirstOrDefault();
            }
            return arquivoDigital;
        }
        /// <summary>
        /// Replace-then-insert: the first existing record with the same pkTabela is deleted, so two
        /// calls for one key leave one record, not two. Grupo and empresa come from the log entry.
        /// The file type id is read from the "TipoArquivoDigital" parameter, and int.Parse throws
        /// if that value is not numeric.
        /// </summary>
        public void incluir(Model.EdiAutomaticoLog ediAutomaticoLog, string cPkTabela, string cNomeArquivoExportar, byte[] arquivo)
        {
            DAL.Repositorio.ArquivoDigital repoArquivoDigital = new DAL.Repositorio.ArquivoDigital();

            Model.ArquivoDigital arquivoDigitalConsulta = repoArquivoDigital.getWhere(x => x.pkTabela == cPkTabela).FirstOrDefault();
            if (arquivoDigitalConsulta != null)
            {
                repoArquivoDigital.deletar(arquivoDigitalConsulta);
            }

            Model.ArquivoDigital arquivoDigital = new Model.ArquivoDigital()
            {
                grupo = ediAutomaticoLog.grupo,
                empresa = ediAutomaticoLog.empresa,
                tipoArquivoDigital_id = int.Parse(Logger.Logger.buscaParametro("TipoArquivoDigital")),
                nomeTabela = "ediautomatico_log",
                pkTabela = cPkTabela,
                nomeArquivo = cNomeArquivoExportar,
                dtArquivo = DateTime.Now,
                padrao = 1,
                arquivo = arquivo
            };
            repoArquivoDigital.inserir(arquivoDigital);
        }

        /// <summary>
        /// Only sequencia and idarquivobinario are read from the argument. The stored bytes are set
        /// to null, so afterwards the content is reachable only through idarquivobinario.
        /// </summary>
        public void AtualizarSituacaoSincronizacaoArquivoBinario(Model.ArquivoDigital pArquivoDigital)
        {
            using (var repositorioArquivoDigital = new DAL.Repositorio.ArquivoDigital())
            {
                var arquivoDigital = repositorioArquivoDigital.get(pArquivoDigital.sequencia);
                arquivoDigital.idarquivobinario = pArquivoDigital.idarquivobinario;
                arquivoDigital.arquivo = null;

                repositorioArquivoDigital.update(arquivoDigital);
            }
        }

        public Model.FuncaoSchema.Saida.ArquivoDigitalRetornar ArquivoDigitalRetornar(int pSequencia)
        {
            using (var repositorioArquivoDigital = new DAL.Repositorio.ArquivoDigital())
            {
                return repositorioArquivoDigital.ArquivoDigitalRetornar(pSequencia);
            }
        }
    }
}
