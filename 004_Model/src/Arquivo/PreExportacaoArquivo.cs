/*
 * Holds the preparation stage of a file delivery: which document it concerns, how it is to be
 * sent, and the email, directory and FTP settings for that channel. It also carries int flags for
 * attachments, grouping and URL sending. idExportacaoArquivo is nullable, so the record can exist
 * with no link to an ExportacaoArquivo. key and keyToString return id, as IModel requires.
 */
using Model.Base;
using Model.Enums;
using System;
using System.Text;

namespace Model.Arquivo
{
    public class PreExportacaoArquivo : IModel
    {
        public PreExportacaoArquivo()
        { }

        public long id { get; set; }
        /// <summary>
        /// Non-nullable with no default, unlike ExportacaoArquivo, so a new object holds
        /// DateTime.MinValue until it is set.
        /// </summary>
        public DateTime dtinc { get; set; }
        public DateTime? dtAlt { get; set; }
        public int? usuarioInclusao { get; set; }

        public int? tipoDocumento { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public string cnpjCpfCodigo { get; set; }
        public DateTime? dtEmissao { get; set; }
        public int? diferenciadorNumero { get; set; }
        public int? serie { get; set; }
        public int? numeroSequencia { get; set; }
        /// <summary>
        /// Uses TipoEnvioPreDocumento rather than TipoExportacao, and is not nullable, so it starts
        /// at numeric value 0, as situacao does.
        /// </summary>
        public TipoEnvioPreDocumento tipoEnvio { get; set; }
        public SituacaoPreDocumento situacao { get; set; }

        public string descricao { get; set; }
        public string emailDestinatario { get; set; }
        public string emailRetorno { get; set; }
        public string emailAssunto { get; set; }
        public string emailConteudo { get; set; }
        /// <summary>
        /// Email type and FTP connection type are plain ints here, while ExportacaoArquivo has them
        /// nullable.
        /// </summary>
        public int emailTipo { get; set; }
        public string emailCopiaoculta { get; set; }
        public string emailCopia { get; set; }
        public int emailFinalidadeEnvio { get; set; }
        public string diretorioExportacao { get; set; }
        public string ftpServidor { get; set; }
        public string ftpCaminhoPasta { get; set; }
        public string ftpPorta { get; set; }
        public int ftpTipoConexao { get; set; }
        public string ftpUsuario { get; set; }
        public string ftpSenha { get; set; }
        public int enviok { get; set; }
        public int obrigatorioAnexoEmail { get; set; }
        /// <summary>
        /// Text identifier next to int flags that all start at 0 when unset.
        /// </summary>
        public string identificadordownload { get; set; }
        public int compActar { get; set; }
        public int agruparPdf { get; set; }
        public int enviarUrl { get; set; }

        public Nullable<long> idExportacaoArquivo { get; set; }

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
