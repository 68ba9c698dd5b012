/*
 * Records one Servmot file delivery: the filial, driver and vehicle, the JSON sent, the send
 * status and retry count, and then the JSON and status of both the send reply and the print reply.
 * The source document is identified by key fields and an optional binary file id. idArquivoServmot
 * is a required long, and id is the only key exposed through IModel.
 */
using Model.Base;
using System;
using System.Text;

namespace Model.Arquivo
{
    public class ServmotExportacaoArquivo : IModel
    {
        public ServmotExportacaoArquivo()
        { }

        public long id { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtAlt { get; set; }
        /// <summary>
        /// usuarioInclusao, tipoInclusao and situacao are non-nullable ints with no default, unlike
        /// in ExportacaoArquivo, so they start at 0.
        /// </summary>
        public int usuarioInclusao { get; set; }
        public int tipoInclusao { get; set; }
        public int situacao { get; set; }

        public string descricao { get; set; }
        public string codigoCadastroFilial { get; set; }
        public string codigoCadastroMotorista { get; set; }
        public string placaVeiculo { get; set; }
        public int? tipoArquivoEnvio { get; set; }
        public string idEquipamento { get; set; }
        /// <summary>
        /// The request body is kept as raw JSON text, as are the two replies below.
        /// </summary>
        public string jsonEnvio { get; set; }
        public DateTime? dtEnvio { get; set; }
        public int? codigoStatusEnvio { get; set; }
        public string descricaoStatusEnvio { get; set; }
        public string identificadorDocumentoServmot { get; set; }
        public int? numerotentativaEnvio { get; set; }
        public string jsonRetornoEnvio { get; set; }
        public DateTime? dtRespostaEnvio { get; set; }
        public string jsonRetornoImpressao { get; set; }
        public DateTime? dtRespostaImpressao { get; set; }
        public int? codigoStatusRespostaImpressao { get; set; }
        public string descricaoStatusRespostaImpressao { get; set; }

        public long? idArquivoBinario { get; set; }
        public string nomeArquivo { get; set; }
        public string chaveAcesso { get; set; }
        public int? tipoDocumento { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int? serie { get; set; }
        public int? diferenciadorNumero { get; set; }
        public string cnpjCpfCodigoEmissor { get; set; }
        public DateTime? dtEmissao { get; set; }
        /// <summary>
        /// A long here, wider than the int used for numeroSequencia in the other export records.
        /// </summary>
        public long? numeroSequencia { get; set; }
        public int? numeroSequenciaItem { get; set; }
        public long idArquivoServmot { get; set; }

        public string keyToString()
        {
            StringBuilder retorno = new StringBuilder();

            retorno.AppendFormat("id {0} ", this.id);

            return retorno.ToString();
        }

        public object[] key()
        {
            object[] retorno = new object[1];

            retorno.SetValue(this.id, 0);

            return retorno;
        }
    }
}
