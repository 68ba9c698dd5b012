/*
 * One destination of a document export. idExportacaoDocumento_id links it to an
 * ExportacaoDocumento.id, and the row is keyed by its own id alone. key() returns a one-element
 * array, and keyToString gives "Id 12, " for id 12.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Where the file of a document export goes (tipo): e-mail, directory, FTP, SFTP or web
    /// service, with the settings of that channel.
    /// </summary>
    public class ExportacaoDocumentoDestino : Model.Base.IModel
    {
        public long id { get; set; }
        public long idExportacaoDocumento_id { get; set; }
        public TipoExportacao tipo { get; set; }
        public String emailDestinatario { get; set; }
        public String emailRetorno { get; set; }
        public String emailAssunto { get; set; }
        public String emailTexto { get; set; }
        /// <summary>
        /// emailModoEnvioAnexo is nullable, so a destination can leave the attachment mode unset.
        /// The ws enum fields below are not nullable and hold the value 0 until set.
        /// </summary>
        public ModoEnvioAnexo? emailModoEnvioAnexo { get; set; }
        public String diretorioDestino { get; set; }
        public String ftpServidor { get; set; }
        public String ftpCaminhoPasta { get; set; }
        /// <summary>
        /// ftpPorta is a string, so a numeric port must be parsed by the reader. ftpTipoConexao
        /// holds a SistemaUsuarioExportacao value as a nullable int.
        /// </summary>
        public String ftpPorta { get; set; }
        public int? ftpTipoConexao { get; set; }
        public String ftpUsuario { get; set; }
        public String ftpSenha { get; set; }
        public String wsUrlEnvio { get; set; }
        public String wsResourseEnvio { get; set; }
        public String wsUsuario { get; set; }
        public String wsSenha { get; set; }
        /// <summary>
        /// wsidArquivoBinarioCertificado is a nullable long, so a web-service destination may have
        /// no certificate file.
        /// </summary>
        public long? wsidArquivoBinarioCertificado { get; set; }
        public String wsSenhaCertificado { get; set; }
        public String wsCodigoIdentificadorCertificado { get; set; }
        public MetodoEnvio wsMetodoEnvio { get; set; }
        public TipoConteudo wsTipoConteudo { get; set; }
        public TipoConteudo wsTipoConteudoRetorno { get; set; }
        /// <summary>
        /// wsTipoClient is a plain int with no enum type of its own, so 0 is its value until it is
        /// set.
        /// </summary>
        public int wsTipoClient { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Id {0}, ", id);
            return s.ToString();
        }

        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(id, 0);
            return key;
        }
    }
}
