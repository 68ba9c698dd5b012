/*
 * Grouping row whose identity spans five values (grupo, empresa, produto_id, grupoProduto_id and
 * subGrupo_id), so one product can hold several groupings, each distinct by group and subgroup.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Product grouping (group, subgroup, ledger and cost centre) of a product; padrao 1 marks the
    /// default one.
    /// </summary>
    public class ProdutoAgrupamento : Model.Base.IModel
    {
        public int grupo { get; set; }
        public short empresa { get; set; }
        public string produto_id { get; set; }
        public int grupoProduto_id { get; set; }
        public int subGrupo_id { get; set; }
        /// <summary>
        /// Ledger, cost centre and basePara are nullable and outside the key, so they can change
        /// without changing the row's identity.
        /// </summary>
        public int? reduzido_id { get; set; }
        public int? centroCusto_id { get; set; }
        public int? basePara { get; set; }
        /// <summary>
        /// A short, not a bool; with several groupings per product, nothing in this class keeps
        /// padrao 1 on only one of them.
        /// </summary>
        public short padrao { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", grupo);
            s.AppendFormat("Empresa {0}, ", empresa);
            s.AppendFormat("Produto_id {0}, ", produto_id);
            s.AppendFormat("GrupoProduto_id {0}, ", grupoProduto_id);
            s.AppendFormat("SubGrupo_id {0}, ", subGrupo_id);
            return s.ToString();
        }

        /// <summary>
        /// Key order: grupo, empresa, produto_id, grupoProduto_id, subGrupo_id.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[5];
            key.SetValue(grupo, 0);
            key.SetValue(empresa, 1);
            key.SetValue(produto_id, 2);
            key.SetValue(grupoProduto_id, 3);
            key.SetValue(subGrupo_id, 4);
            return key;
        }
    }
}
