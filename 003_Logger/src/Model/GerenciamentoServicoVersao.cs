/*
 * Holds one recorded version of a service. Its key is sequencia alone, not paired with
 * codigoServico. The repository's inserir sets sequencia and, when unset, dtinc.
 */
using System;

namespace Logger.Model
{
    /// <summary>
    /// A version installed of a service (manutencao.gerenciamentoservico_versao).
    /// </summary>
    public class GerenciamentoServicoVersao : IModel
    {
        public int codigoServico { get; set; }
        public long sequencia { get; set; }
        public string versao { get; set; }
        public DateTime dtVersao { get; set; }
        public string descricao { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtAlt { get; set; }
        public string usuario { get; set; }
        public string observacaoinStalAcao { get; set; }

        public object[] key()
        {
            return new object[] { sequencia };
        }
    }
}
