/*
 * Describes one call to fnc_afretamento_calculo_contaapagar_servico: the constructor hands six
 * integers to execute, which stores the function name in nome and the values, in constructor
 * order, in parametros.
 */
namespace DAL.Repositorio.FuncaoSchema
{
    /// <summary>
    /// Declared internal, so only code in this assembly can create it.
    /// </summary>
    internal class AfretamentoCalculoContaApagarServico : Funcao
    {
        public AfretamentoCalculoContaApagarServico(int grupo, int empresa, int filial, int unidade, int diferenciadorNumero, int numero)
        {
            execute(grupo, empresa, filial, unidade, diferenciadorNumero, numero);
        }

        private void execute(int grupo, int empresa, int filial, int unidade, int diferenciadorNumero, int numero)
        {
            this.nome = "fnc_afretamento_calculo_contaapagar_servico";
            this.parametros = new object[] { grupo, empresa, filial, unidade, diferenciadorNumero, numero };
        }
    }
}
