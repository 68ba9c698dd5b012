/*
 * Handles the links between an export job and its binary files: listing those still pending and
 * changing one link's status.
 */
namespace BLL.Arquivo {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Logger;
    using DAL;
    using DAL.Repositorio.Arquivo;
    using Model;
    using Model.Enums;
    using Repositorio = DAL.Repositorio;

    public class ExportacaoArquivoArquivoBinario {
        /// <summary>
        /// Returns the export's links except those already sent elsewhere or cancelled. The list is
        /// empty when none remain.
        /// </summary>
        public List<Model.Arquivo.ExportacaoArquivoArquivoBinario> buscaTodosPorIdExportacao(long exportacaoArquivoId) {
            Repositorio.Arquivo.ExportacaoArquivoArquivoBinario repo = new Repositorio.Arquivo.ExportacaoArquivoArquivoBinario();
            List<Model.Arquivo.ExportacaoArquivoArquivoBinario> lista = repo.getWhere(x => x.idExportacaoArquivo == exportacaoArquivoId && x.situacao != SituacaoExportacaoArquivo.ENVIADO_PARA_OUTRO_LOCAL && x.situacao != SituacaoExportacaoArquivo.CANCELADO).ToList();
            return lista;
        }

        /// <summary>
        /// Finds the link by export id and binary id. Only the ENVIADO_PARA_OUTRO_LOCAL status also
        /// stamps dtEnvio with the current time; other statuses leave the stored dtEnvio as it was.
        /// </summary>
        public void atualizaSituacao(long exportacaoArquivoId, long idArquivoBinario, SituacaoExportacaoArquivo situacaoExportacaoArquivo) {
            Repositorio.Arquivo.ExportacaoArquivoArquivoBinario repo = new Repositorio.Arquivo.ExportacaoArquivoArquivoBinario();
            Model.Arquivo.ExportacaoArquivoArquivoBinario ExportacaoArquivoArquivoBinario = repo.getWhere(x => x.idExportacaoArquivo == exportacaoArquivoId && x.idArquivoBinario == idArquivoBinario).FirstOrDefault();
            
            if (situacaoExportacaoArquivo == SituacaoExportacaoArquivo.ENVIADO_PARA_OUTRO_LOCAL) {
                ExportacaoArquivoArquivoBinario.dtEnvio = DateTime.Now;
            }
            ExportacaoArquivoArquivoBinario.situacao = situacaoExportacaoArquivo;

            repo.update(ExportacaoArquivoArquivoBinario);
        }
    }
}
