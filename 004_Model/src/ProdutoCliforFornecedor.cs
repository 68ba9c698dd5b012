/*
 * Supplier product mapping keyed by grupo, empresa, cnpjCpfCodigo and produtoOrigem, so each
 * supplier code maps to one produto per grupo and empresa.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Product a supplier's own product code (produtoOrigem) stands for.
    /// </summary>
    public class ProdutoCliforFornecedor : Model.Base.IModel
    {
        public int grupo { get; set; }
        public short empresa { get; set; }
        public string cnpjCpfCodigo { get; set; }
        public string produtoOrigem { get; set; }
        /// <summary>
        /// The mapped product code; it is outside key, so remapping a supplier code edits this
        /// value without changing identity.
        /// </summary>
        public string produto { get; set; }

        public String keyToString()
        {
            // With a null produtoOrigem, the last part prints as "ProdutoOrigem , ".
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", grupo);
            s.AppendFormat("Empresa {0}, ", empresa);
            s.AppendFormat("CnpjCpfCodigo {0}, ", cnpjCpfCodigo);
            s.AppendFormat("ProdutoOrigem {0}, ", produtoOrigem);
            return s.ToString();
        }

        /// <summary>
        /// Key order: grupo, empresa, cnpjCpfCodigo, produtoOrigem.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[4];
            key.SetValue(grupo, 0);
            key.SetValue(empresa, 1);
            key.SetValue(cnpjCpfCodigo, 2);
            key.SetValue(produtoOrigem, 3);
            return key;
        }
    }
}
