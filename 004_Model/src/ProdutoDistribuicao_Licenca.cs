using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Licence token of a distributed product; filial is null for a licence of the whole client
    /// (manutencao.produtodistribuicao_licenca).
    /// </summary>
    public class ProdutoDistribuicao_Licenca : Model.Base.IModel
    {
        public int id { get; set; }
        public int idproddist { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int situacao { get; set; }
        public string token { get; set; }
        public DateTime? validade { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtalt { get; set; }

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
