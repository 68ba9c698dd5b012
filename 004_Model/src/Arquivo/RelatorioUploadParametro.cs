/*
 * One parameter of an uploaded report file: name, value, prompt, default and options as text, with
 * an int type and sequence. idRelatorioUpload_id holds the parent key and idRelatorioUpload the
 * parent object.
 */
using Model.Base;
using System.Text;

namespace Model.Arquivo
{
    public class RelatorioUploadParametro : IModel
    {
        public RelatorioUploadParametro()
        { }

        public long id { get; set; }
        public long idRelatorioUpload_id { get; set; }
        public int sequencia { get; set; }

        public string nomeParametro { get; set; }
        public string valorParametro { get; set; }
        /// <summary>
        /// Plain int, so any number can be stored, including 0.
        /// </summary>
        public int tipoParametro { get; set; }
        public string prompttExt { get; set; }
        public string valorDefault { get; set; }
        public string opcoes { get; set; }

        public virtual RelatorioUpload idRelatorioUpload { get; set; }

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
