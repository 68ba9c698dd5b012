/*
 * Holds one outbound file delivery job and the settings for the channel that carries it: email,
 * directory, FTP, SFTP or web service. A caller creates the object, then calls one of the five
 * channel methods, which sets tipoEnvio and copies in only that channel's settings. Fields of the
 * other channels are left as they were. Delivery progress lives in the same object through
 * dtEnvio, situacao, numeroTentativaEnvio and envioArquivoOk. key and keyToString expose id as the
 * single key required by IModel.
 */
using Model.Base;
using Model.Enums;
using System;
using System.Text;
using TipoEnvio = Model.TipoExportacao;

namespace Model.Arquivo
{
    public class ExportacaoArquivo : IModel
    {
        public ExportacaoArquivo()
        { }

        public long id { get; set; }
        /// <summary>
        /// Set to the current local time at construction. Every channel method except the directory
        /// one resets it at call time.
        /// </summary>
        public DateTime? dtinc { get; set; } = DateTime.Now;
        public DateTime? dtAlt { get; set; }
        public int? usuarioInclusao { get; set; }
        /// <summary>
        /// Starts at 2 for every new object, and no method here changes it.
        /// </summary>
        public int tipoInclusao { get; set; } = 2;
        public DateTime? dtEnvio { get; set; }
        public int? tipoDocumento { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int? serie { get; set; }
        public int? diferenciadorNumero { get; set; }
        public int? numeroSequencia { get; set; }
        public int? numeroSequenciaItem { get; set; }
        public string cnpjCpfCodigo { get; set; }
        public string chaveAcesso { get; set; }
        /// <summary>
        /// Stays null until a channel method runs; its value then shows which group of fields below
        /// is meaningful.
        /// </summary>
        public TipoEnvio? tipoEnvio { get; set; }
        /// <summary>
        /// New jobs start as Pendente.
        /// </summary>
        public SituacaoExportacaoArquivo? situacao { get; set; } = SituacaoExportacaoArquivo.Pendente;

        public string descricao { get; set; }

        /////////////
        /// EMAIL
        /////////////
        public string emailDestinatario { get; set; }
        public string emailRetorno { get; set; }
        public string emailAssunto { get; set; }
        public string emailConteudo { get; set; }
        public int? emailTipo { get; set; }
        public string emailCopiaoculta { get; set; }
        public string emailCopia { get; set; }
        public string emailIdMensagem { get; set; }
        public string emailRetornoEnvio { get; set; }
        /// <summary>
        /// Plain int that starts at zero, unlike most email fields here, which are nullable or
        /// text.
        /// </summary>
        public int emailEnviaUrlAnexo { get; set; }

        /////////////
        /// Diretorio
        /////////////
        public string diretorioExportacao { get; set; }

        /////////////
        /// FTP
        /////////////
        public string ftpServidor { get; set; }
        /// <summary>
        /// The SFTP method writes its settings into these same ftp fields, so only tipoEnvio tells
        /// an FTP job from an SFTP one.
        /// </summary>
        public string ftpCaminhoPasta { get; set; }
        /// <summary>
        /// The port is kept as text, so no numeric range check happens here.
        /// </summary>
        public string ftpPorta { get; set; }
        public int? ftpTipoConexao { get; set; }
        public string ftpUsuario { get; set; }
        public string ftpSenha { get; set; }

        /////////////
        /// Status último envio
        /////////////
        public int? numeroTentativaEnvio { get; set; }
        /// <summary>
        /// Starts at 2 for every new object. Together with numeroTentativaEnvio it holds the state
        /// of the last delivery attempt.
        /// </summary>
        public int envioArquivoOk { get; set; } = 2;
        public int obrigatorioAnexoEmail { get; set; }
        /////////////
        /// WS
        /////////////        
        public string wsUrlEnvio { get; set; }
        public string wsUsuario { get; set; }
        public string wsSenha { get; set; }
        /// <summary>
        /// Refers to a stored binary file by id rather than holding the certificate bytes itself.
        /// </summary>
        public long? wsIdArquivoBinarioCertificado { get; set; }
        public string wsSenhaCertificado { get; set; }
        public string wsCodigoIdentificadorCertificado { get; set; }
        public string wsResourseEnvio { get; set; }
        public int? wsMetodoEnvio { get; set; }
        public int? wsTipoConteudo { get; set; }
        public int? wsTipoConteudoRetorno { get; set; }
        public long? idArquivoBinarioRetorno { get; set; }
        public int bloqueado { get; set; }
        public DateTime? dtEmissao { get; set; }
        public int emailfinalidadeenvio { get; set; }
        public string origem { get; set; }
        /// <summary>
        /// Every channel method sets this field. The four non web service methods force 3, while
        /// the web service method takes it from its caller.
        /// </summary>
        public int wsTipoClient { get; set; }

        #region Metodos

        /// <summary>
        /// Marks the job for delivery to a folder and records the folder path. Unlike the other
        /// channel methods, it leaves dtinc as it was.
        /// </summary>
        public void ExportacaoArquivoDiretorio(string diretorioExportacao)
        {
            this.tipoEnvio = TipoEnvio.Diretorio;
            this.diretorioExportacao = diretorioExportacao;

            wsTipoClient = 3;
        }
        /// <summary>
        /// Switches the job to email, refreshes dtinc and copies all eight arguments as given. None
        /// are validated, so a null recipient is stored unchanged.
        /// </summary>
        public void ExportacaoArquivoEmail(string emailDestinatario, string emailRetorno, string emailAssunto, string emailConteudo, int? emailTipo, string emailCopiaoculta, string emailCopia, int emailEnviaUrlAnexo)
        {
            this.dtinc = DateTime.Now;
            this.tipoEnvio = TipoEnvio.Email;
            this.emailDestinatario = emailDestinatario;
            this.emailRetorno = emailRetorno;
            this.emailAssunto = emailAssunto;
            this.emailConteudo = emailConteudo;
            this.emailTipo = emailTipo;
            this.emailCopiaoculta = emailCopiaoculta;
            this.emailCopia = emailCopia;
            this.emailEnviaUrlAnexo = emailEnviaUrlAnexo;

            wsTipoClient = 3;
        }
        /// <summary>
        /// Switches the job to FTP, refreshes dtinc and stores the connection settings, including
        /// the password, as plain strings.
        /// </summary>
        public void ExportacaoArquivoFTP(string ftpServidor, string ftpCaminhoPasta, string ftpPorta, int? ftpTipoConexao, string ftpUsuario, string ftpSenha)
        {
            this.dtinc = DateTime.Now;
            this.tipoEnvio = TipoEnvio.FTP;
            this.ftpServidor = ftpServidor;
            this.ftpCaminhoPasta = ftpCaminhoPasta;
            this.ftpPorta = ftpPorta;
            this.ftpTipoConexao = ftpTipoConexao;
            this.ftpUsuario = ftpUsuario;
            this.ftpSenha = ftpSenha;

            wsTipoClient = 3;
        }
        /// <summary>
        /// Same shape as the FTP method and writes into the same ftp fields; only tipoEnvio, set to
        /// SFTP, records the difference.
        /// </summary>
        public void ExportacaoArquivoSFTP(string sftpServidor, string sftpCaminhoPasta, string sftpPorta, int? sftpTipoConexao, string sftpUsuario, string sftpSenha)
        {
            this.dtinc = DateTime.Now;
            this.tipoEnvio = TipoEnvio.SFTP;
            this.ftpServidor = sftpServidor;
            this.ftpCaminhoPasta = sftpCaminhoPasta;
            this.ftpPorta = sftpPorta;
            this.ftpTipoConexao = sftpTipoConexao;
            this.ftpUsuario = sftpUsuario;
            this.ftpSenha = sftpSenha;

            wsTipoClient = 3;
        }
        /// <summary>
        /// Switches the job to web service. It is the only channel method that takes wsTipoClient
        /// from the caller instead of forcing 3.
        /// </summary>
        public void ExportacaoArquivoWebService(string wsUrlEnvio, string wsResourseEnvio, string wsUsuario, string wsSenha, long? wsIdArquivoBinarioCertificado, string wsSenhaCertificado, string wsCodigoIdentificadorCertificado, int? wsMetodoEnvio, int? wsTipoConteudo, int? wsTipoConteudoRetorno, int wsTipoClient)
        {
            this.dtinc = DateTime.Now;
            this.tipoEnvio = TipoEnvio.WebService;
            this.wsUrlEnvio = wsUrlEnvio;
            this.wsResourseEnvio = wsResourseEnvio;
            this.wsUsuario = wsUsuario;
            this.wsSenha = wsSenha;
            this.wsIdArquivoBinarioCertificado = wsIdArquivoBinarioCertificado;
            this.wsSenhaCertificado = wsSenhaCertificado;
            this.wsCodigoIdentificadorCertificado = wsCodigoIdentificadorCertificado;
            // Null arguments fall back to defaults: GET (1) for the method, and XML (1) for both
            // content types. For example, passing null, 2, null stores 1, 2, 1.
            this.wsMetodoEnvio = wsMetodoEnvio != null ? wsMetodoEnvio : ((int)MetodoEnvio.GET);
            this.wsTipoConteudo = wsTipoConteudo != null ? wsTipoConteudo : ((int)TipoConteudo.XML);
            this.wsTipoConteudoRetorno = wsTipoConteudoRetorno != null ? wsTipoConteudoRetorno : ((int)TipoConteudo.XML);
            this.wsTipoClient = wsTipoClient;
        }
        /// <summary>
        /// Builds "id " followed by the id and a trailing space, so id 42 gives "id 42 ".
        /// </summary>
        public string keyToString()
        {
            StringBuilder retorno = new StringBuilder();
            retorno.AppendFormat("id {0} ", this.id);
            return retorno.ToString();
        }
        /// <summary>
        /// Returns a new one-element array holding the boxed long id on each call.
        /// </summary>
        public object[] key()
        {
            object[] retorno = new object[1];
            retorno.SetValue(this.id, 0);
            return retorno;
        }
        #endregion
    }
}
