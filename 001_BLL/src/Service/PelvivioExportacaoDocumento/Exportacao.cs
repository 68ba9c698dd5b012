using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Model;

namespace BLL.Service.PelvivioExportacaoDocumento
{
    /// <summary>
    /// A generator of the file of a document export (RPT, Caqueedi, Latromi). Names, texts and
    /// parameter values may hold markers, replaced without regard to case: {SEQUENCIA} (the
    /// document's sequenciaArquivo), {DATA} (yyyyMMdd) and {HORA} (HHmmss) of the slot; parameter
    /// values also {LOTE} (the EDI lot) and {NOMEARQUIVO}.
    /// </summary>
    public abstract class Exportacao
    {
        public abstract ArquivoExportacao gerarArquivo(Model.ExportacaoDocumento exportacaoDocumento,
                                                       Model.ExportacaoDocumentoHorario exportacaoDocumentoHorario,
                                                       String nomeArquivo,
                                                       bool ishorarioNaoExecutado,
                                                       DateTime? datahora);

        /// <summary>
        /// Makes the file of a slot again, with its schedule, its stored name and its slot time.
        /// </summary>
        public virtual ArquivoExportacao regerarArquivo(Model.ExportacaoDocumento exportacaoDocumento,
                                                        Model.ExportacaoDocumentoDestinoHorarioStatus exportacaoDocumentoDestinoHorarioStatus)
        {
            Model.ExportacaoDocumentoHorario exportacaoDocumentoHorario = new DAL.Repositorio.ExportacaoDocumentoHorario().get(exportacaoDocumentoDestinoHorarioStatus.idExportacaoDocumentoHorario_id);
            return gerarArquivo(exportacaoDocumento, exportacaoDocumentoHorario, exportacaoDocumentoDestinoHorarioStatus.nomeArquivo, false, exportacaoDocumentoDestinoHorarioStatus.dtHoraExecucao);
        }

        /// <summary>
        /// The text with {SEQUENCIA}, {DATA} and {HORA} replaced; the slot time is now when datahora
        /// is null. "NF{SEQUENCIA}_{DATA}.txt" with sequence 7 on 31/01/2024 gives "NF7_20240131.txt".
        /// </summary>
        public string trataNomeArquivo(Model.ExportacaoDocumento exportacaoDocumento, string texto, DateTime? datahora)
        {
            if (texto == null)
            {
                return null;
            }
            DateTime data = datahora ?? DateTime.Now;
            texto = Regex.Replace(texto, "{SEQUENCIA}", exportacaoDocumento.sequenciaArquivo.ToString(), RegexOptions.IgnoreCase);
            texto = Regex.Replace(texto, "{DATA}", data.ToString("yyyyMMdd"), RegexOptions.IgnoreCase);
            texto = Regex.Replace(texto, "{HORA}", data.ToString("HHmmss"), RegexOptions.IgnoreCase);
            return texto;
        }

        /// <summary>
        /// A result holding the schedule's parameters in their order, each value with its markers
        /// replaced.
        /// </summary>
        public ArquivoExportacao atribuiValorParametros(Model.ExportacaoDocumento exportacaoDocumento,
                                                        Model.ExportacaoDocumentoHorario exportacaoDocumentoHorario,
                                                        List<ExportacaoDocumentoHorarioParametro> parametros,
                                                        string nomeArquivo,
                                                        long sequenciaLote,
                                                        DateTime? datahora)
        {
            ArquivoExportacao arquivoExportacao = new ArquivoExportacao();
            arquivoExportacao.nomeArquivo = nomeArquivo;
            foreach (ExportacaoDocumentoHorarioParametro parametro in parametros.OrderBy(x => x.ordem))
            {
                arquivoExportacao.parametros.Add(new ExportacaoDocumentoHorarioParametro
                {
                    id = parametro.id,
                    idExportacaoDocumentoHorario_id = exportacaoDocumentoHorario.id,
                    ordem = parametro.ordem,
                    nome = parametro.nome,
                    valor = trataValor(exportacaoDocumento, parametro.valor, datahora, nomeArquivo, sequenciaLote)
                });
            }
            return arquivoExportacao;
        }

        /// <summary>
        /// A result holding the parameter values a slot was generated with, in the order they were
        /// stored.
        /// </summary>
        public ArquivoExportacao atribuiValorParametrosRegeracao(List<ExportacaoDocumentoDestinoHorarioStatusParametro> parametros)
        {
            ArquivoExportacao arquivoExportacao = new ArquivoExportacao();
            int ordem = 0;
            foreach (ExportacaoDocumentoDestinoHorarioStatusParametro parametro in parametros)
            {
                arquivoExportacao.parametros.Add(new ExportacaoDocumentoHorarioParametro { ordem = ++ordem, nome = parametro.nome, valor = parametro.valor });
            }
            return arquivoExportacao;
        }

        /// <summary>
        /// The parameters a web-service destination sends with the file, each value with its
        /// markers replaced.
        /// </summary>
        public List<Model.Arquivo.ExportacaoArquivoParametro> trataParametroDestino(Model.ExportacaoDocumento exportacaoDocumento,
                                                                                   ExportacaoDocumentoDestino exportacaoDocumentoDestino,
                                                                                   ArquivoExportacao arquivoExportacao,
                                                                                   string nomeArquivo,
                                                                                   DateTime? datahora)
        {
            return new DAL.Repositorio.ExportacaoDocumentoDestinoParametro().buscarTodosPorDestino(exportacaoDocumentoDestino.id)
                .Select(x => new Model.Arquivo.ExportacaoArquivoParametro
                {
                    nome = x.nome,
                    valor = trataValor(exportacaoDocumento, x.valor, datahora, nomeArquivo, arquivoExportacao.idLoteExportacaoEDI ?? 0)
                }).ToList();
        }

        private string trataValor(Model.ExportacaoDocumento exportacaoDocumento, string valor, DateTime? datahora, string nomeArquivo, long sequenciaLote)
        {
            valor = trataNomeArquivo(exportacaoDocumento, valor, datahora);
            if (valor == null)
            {
                return null;
            }
            valor = Regex.Replace(valor, "{LOTE}", sequenciaLote.ToString(), RegexOptions.IgnoreCase);
            return Regex.Replace(valor, "{NOMEARQUIVO}", nomeArquivo ?? "", RegexOptions.IgnoreCase);
        }
    }
}
