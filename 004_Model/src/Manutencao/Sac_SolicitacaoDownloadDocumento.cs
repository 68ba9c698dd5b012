/*
 * Holds one document of a download request, linked to its parent by idsolicitacao and keyed by its
 * own long id. For each of four files (XML, cancellation XML, document PDF and invoice PDF) it
 * keeps a situation code, a file name and the raw bytes side by side.
 */
using System;
using System.Text;

namespace Model.Manutencao
{
    /// <summary>
    /// Document of a download request, with the files found for it
    /// (manutencao.sac_solicitacaodownloaddocumento).
    /// </summary>
    public class Sac_SolicitacaoDownloadDocumento : Model.Base.IModel
    {
        public long id { get; set; }
        /// <summary>
        /// Refers to a Sac_SolicitacaoDownload id, but it is not part of key, which holds only this
        /// row's own id.
        /// </summary>
        public long idsolicitacao { get; set; }
        public int situacaoxml { get; set; }
        public int situacaoxmlcancelamento { get; set; }
        public int situacaopdf { get; set; }
        public int situacaofatura { get; set; }
        public string nomearquivoxml { get; set; }
        public string nomearquivoxmlcancelamento { get; set; }
        public string nomearquivopdfdocumento { get; set; }
        public string nomearquivopdffatura { get; set; }
        /// <summary>
        /// Each conteudo array pairs with the nomearquivo field of the same kind declared above it.
        /// </summary>
        public byte[] conteudoarquivoxml { get; set; }
        public byte[] conteudoarquivoxmlcancelamento { get; set; }
        public byte[] conteudoarquivopdfdocumento { get; set; }
        public byte[] conteudoarquivopdffatura { get; set; }
        public string cnpjcpfcodigoemissor { get; set; }
        public string cnpjcpfcodigopagadorfrete { get; set; }
        public DateTime dtinc { get; set; }
        public int tipodocumento { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Id {0}, ", id);
            return s.ToString();
        }

        /// <summary>
        /// Key order: id.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(id, 0);
            return key;
        }
    }
}
