/*
 * Entity of a document queued for an integration registration, linked to it by
 * idCadastroIntegracao_id and tracked by situacao; keyed only by id.
 */
using System;
using System.Text;
using Model.Enums.Integracao;

namespace Model.Integracao
{
    /// <summary>
    /// Document queued for an integration registration.
    /// </summary>
    public class DocumentoIntegracao : Model.Base.IModel
    {
        public long id { get; set; }
        public long idCadastroIntegracao_id { get; set; }
        public Situacao situacao { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            // Produces text such as "Id 7, ", keeping the trailing comma and space.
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
