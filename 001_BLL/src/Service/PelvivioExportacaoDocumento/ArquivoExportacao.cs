using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace BLL.Service.PelvivioExportacaoDocumento
{
    /// <summary>
    /// What a generator made for one slot: the file (or the error), the EDI lot, the report used,
    /// the link of a Latromi file and the parameter values the file was made with.
    /// </summary>
    public class ArquivoExportacao
    {
        public MemoryStream arquivo { get; set; }
        public string nomeArquivo { get; set; }
        public bool erro { get; set; }
        public string erroImportacao { get; set; }
        public bool arquivoVazio { get; set; }
        public int numeroTentativa { get; set; }
        public int? grupoLoteExportacaoEDI { get; set; }
        public int? empresaLoteExportacaoEDI { get; set; }
        public long? idLoteExportacaoEDI { get; set; }
        public long? idRelatorio { get; set; }
        public long? idRelatorioUpload { get; set; }
        public long? idArquivoBinario { get; set; }
        public string LinkArquivo { get; set; }
        public List<Model.ExportacaoDocumentoHorarioParametro> parametros { get; set; } = new List<Model.ExportacaoDocumentoHorarioParametro>();

        /// <summary>
        /// The parameters as the WebRPT service takes them, in their order.
        /// </summary>
        public List<BLL.WebRPT.Param> RPTValoresParametros()
        {
            return parametros.OrderBy(x => x.ordem).Select(x => new BLL.WebRPT.Param { nome = x.nome, valor = x.valor }).ToList();
        }

        /// <summary>
        /// The parameters as BLL.RPT.Imprimir takes them, in their order.
        /// </summary>
        public List<Model.RPT.Parametro> RPTValoresParametrosNovo()
        {
            return parametros.OrderBy(x => x.ordem).Select(x => new Model.RPT.Parametro { nome = x.nome, valor = x.valor }).ToList();
        }

        /// <summary>
        /// The parameters as the EDI export takes them: a JSON object of name and value, in their
        /// order, e.g. {"cliente":"123","data":"20240131"}.
        /// </summary>
        public string CaqEDIValoresParametros()
        {
            Dictionary<string, string> valores = new Dictionary<string, string>();
            foreach (Model.ExportacaoDocumentoHorarioParametro parametro in parametros.OrderBy(x => x.ordem))
            {
                valores[parametro.nome] = parametro.valor;
            }
            return JsonConvert.SerializeObject(valores);
        }
    }
}
