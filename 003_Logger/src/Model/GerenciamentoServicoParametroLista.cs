/*
 * Holds one allowed value of a list parameter. codigoServico and nomeParametro tie it to its
 * parameter, and key adds valorParametro, so each value appears once per parameter.
 */
namespace Logger.Model
{
    /// <summary>
    /// An allowed value of a list parameter (manutencao.gerenciamentoservico_parametro_lista).
    /// </summary>
    public class GerenciamentoServicoParametroLista : IModel
    {
        public int codigoServico { get; set; }
        public string nomeParametro { get; set; }
        public string valorParametro { get; set; }

        public virtual GerenciamentoServicoParametro gerenciamentoservicoParametro { get; set; }

        public object[] key()
        {
            return new object[] { codigoServico, nomeParametro, valorParametro };
        }
    }
}
