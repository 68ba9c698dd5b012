/*
 * Carries one managed-service row whose identity is the single integer codigoServico; keyToString
 * and key both read only that field, so a change to the key must be made in both methods.
 */
using System;
using System.Text;

namespace Model.Manutencao
{
    /// <summary>
    /// Managed service (manutencao.gerenciamentoservico).
    /// </summary>
    public class GerenciamentoServico : Model.Base.IModel
    {
        public int codigoServico { get; set; }
        public string nome { get; set; }
        public string descricao { get; set; }
        public string versao { get; set; }
        public DateTime? dtultiMaExecucao { get; set; }
        public int tipo { get; set; }
        public int? status { get; set; }
        public int ativoInativo { get; set; }
        public DateTime? dtinativo { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            // Each field is appended with a trailing comma: codigoServico 12 yields "CodigoServico
            // 12, ".
            s.AppendFormat("CodigoServico {0}, ", codigoServico);
            return s.ToString();
        }

        /// <summary>
        /// Key order: codigoServico.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[1];
            // SetValue boxes the int, so later changes to codigoServico do not alter an array
            // already returned.
            key.SetValue(codigoServico, 0);
            return key;
        }
    }
}
