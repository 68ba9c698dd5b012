/*
 * Entity of one composition line of an integration document, tied to its parent by
 * idDocumentoIntegracao_id; keyToString and key use only id.
 */
using System;
using System.Text;

namespace Model.Integracao
{
    /// <summary>
    /// Composition line of an integration document.
    /// </summary>
    public class DocumentoIntegracaoComposicao : Model.Base.IModel
    {
        public long id { get; set; }
        /// <summary>
        /// The parent document's id plays no part in key(), so lines are told apart only by id.
        /// </summary>
        public long idDocumentoIntegracao_id { get; set; }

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
