/*
 * Distributed product row keyed by id, with nome, tipolicenca, an ativo flag and dtinc held as
 * plain data.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Distributed product that needs a licence (manutencao.produtodistribuicao).
    /// </summary>
    public class ProdutoDistribuicao : Model.Base.IModel
    {
        public int id { get; set; }
        public string nome { get; set; }
        /// <summary>
        /// tipolicenca and ativo are plain ints; this class checks no range on them.
        /// </summary>
        public int tipolicenca { get; set; }
        public int ativo { get; set; }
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
