/*
 * Records one installed version of a managed service, identified only by the long sequencia; key
 * and keyToString leave codigoServico_id out, so the key alone does not name the service the
 * version belongs to.
 */
using System;
using System.Text;

namespace Model.Manutencao
{
    /// <summary>
    /// Installed version of a managed service (manutencao.gerenciamentoservico_versao).
    /// </summary>
    public class GerenciamentoServicoVersao : Model.Base.IModel
    {
        public long sequencia { get; set; }
        public int codigoServico_id { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtAlt { get; set; }
        public string versaoSistema { get; set; }
        public string releaseSistema { get; set; }
        public int? subReleaseSistema { get; set; }
        public string versao { get; set; }
        public DateTime dtVersao { get; set; }
        public string descricao { get; set; }
        public string usuario { get; set; }
        public string observacaoinStalAcao { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            // A long prints in full: sequencia 4000000000 gives "Sequencia 4000000000, ".
            s.AppendFormat("Sequencia {0}, ", sequencia);
            return s.ToString();
        }

        /// <summary>
        /// Key order: sequencia.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[1];
            // The array holds a boxed Int64, and a boxed Int64 does not Equals a boxed Int32 of
            // the same number, so compare it with long values.
            key.SetValue(sequencia, 0);
            return key;
        }
    }
}
