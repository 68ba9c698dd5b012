/*
 * Tracks one download request of a user in a grupo and empresa, with its expiry date, completion
 * date and the packaged file bytes; the long id is the sole key.
 */
using System;
using System.Text;

namespace Model.Manutencao
{
    /// <summary>
    /// Customer request to download documents (manutencao.sac_solicitacaodownload).
    /// </summary>
    public class Sac_SolicitacaoDownload : Model.Base.IModel
    {
        public long id { get; set; }
        public int situacao { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int codigousuario { get; set; }
        public DateTime dtexpira { get; set; }
        public DateTime dtinc { get; set; }
        /// <summary>
        /// Nullable: null while the request has no completion date, whereas dtexpira and dtinc are
        /// required DateTime values.
        /// </summary>
        public DateTime? dtconcluido { get; set; }
        public byte[] conteudoarquivodownload { get; set; }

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
