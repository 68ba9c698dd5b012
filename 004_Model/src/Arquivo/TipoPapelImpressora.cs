/*
 * Paper size entry for printing: a name, an int height and width, and a customizado flag stored as
 * int. Its id is an int, and keyToString formats it as "ID 5, " for id 5, with capitals and a
 * comma, unlike the other records.
 */
using Model.Base;
using System;
using System.Text;

namespace Model.Arquivo
{
    public class TipoPapelImpressora : IModel
    {
        public int id { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtAlt { get; set; }
        public int usuarioInclusao { get; set; }
        public string nome { get; set; }
        public int altura { get; set; }
        public int largura { get; set; }
        public int customizado { get; set; }

        public string keyToString()
        {
            StringBuilder retorno = new StringBuilder();

            retorno.AppendFormat("ID {0}, ", this.id);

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
