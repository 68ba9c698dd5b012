/*
 * Names the arquivo-schema function fnc_arquivodigital_retornar and stores pSequencia as its only
 * argument.
 */
namespace DAL.Repositorio.FuncaoSchema
{
    public class ArquivoDigitalRetornar : Funcao
    {

        public ArquivoDigitalRetornar(int pSequencia)
        {
            execute(pSequencia);
        }

        private void execute(int pSequencia)
        {

            this.nome = "arquivo.fnc_arquivodigital_retornar";
            this.parametros = new object[] { pSequencia };

        }

    }
}
