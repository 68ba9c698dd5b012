/*
 * Error row tied to a pre-invoice by idNota_id and to one of its items by sequenciaItem. The full
 * constructor fills the message, both links, tipoErro and dtinc, and leaves id at zero.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Why a simple pre-invoice (idNota_id) cannot go on: found while importing or while processing it.
    /// </summary>
    public class PreNotaFiscalSimplesErro : Model.Base.IModel
    {
        /// <summary>
        /// Leaves every field at its default, including dtinc as DateTime.MinValue.
        /// </summary>
        public PreNotaFiscalSimplesErro()
        {
        }

        public PreNotaFiscalSimplesErro(string mensagem, int idNota, int sequenciaItem, int tipoErro)
        {
            this.mensagem = mensagem;
            this.idNota_id = idNota;
            this.sequenciaItem = sequenciaItem;
            this.tipoErro = tipoErro;
            // Local time of creation, taken when the error object is built rather than when it is
            // saved.
            this.dtinc = DateTime.Now;
        }

        public long id { get; set; }
        public int idNota_id { get; set; }
        public int sequenciaItem { get; set; }
        public int tipoErro { get; set; }
        public string mensagem { get; set; }
        public DateTime dtinc { get; set; }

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
