/*
 * Holds one parameter of a service. Its key is codigoServico plus nomeParametro, which is the pair
 * the parameter repository passes to get, so a name occurs once per service.
 */
using Logger.Util.Enums;
using System.Collections.Generic;

namespace Logger.Model
{
    /// <summary>
    /// A parameter of a registered service (manutencao.gerenciamentoservico_parametro).
    /// </summary>
    public class GerenciamentoServicoParametro : IModel
    {
        public GerenciamentoServicoParametro()
        {
            // The list of allowed values starts empty, so a newly built parameter never has it
            // null.
            this.gerenciamentoServicoParametroLista = new List<GerenciamentoServicoParametroLista>();
        }

        public int codigoServico { get; set; }
        public string nomeParametro { get; set; }
        public string descricaoParametro { get; set; }
        public FormatoCampo formatoParametro { get; set; }
        /// <summary>
        /// Kept as text; Logger.buscaParametro returns "" when this is null.
        /// </summary>
        public string valorParametro { get; set; }
        public int visivel { get; set; }
        public int lista { get; set; }

        public virtual GerenciamentoServico gerenciamentoServico { get; set; }
        public virtual ICollection<GerenciamentoServicoParametroLista> gerenciamentoServicoParametroLista { get; set; }

        public object[] key()
        {
            return new object[] { codigoServico, nomeParametro };
        }
    }
}
