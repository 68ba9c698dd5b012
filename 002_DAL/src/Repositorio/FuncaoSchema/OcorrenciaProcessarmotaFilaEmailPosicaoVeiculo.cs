/*
 * Describes a call to fnc_ocorrencia_processar_motafilaemail_posicaoveiculo, which takes one
 * argument, the queue entry id.
 */
namespace DAL.Repositorio.FuncaoSchema
{
    public class OcorrenciaProcessarmotaFilaEmailPosicaoVeiculo : Funcao
    {
        public OcorrenciaProcessarmotaFilaEmailPosicaoVeiculo(long idOcorrenciaFilaEmail)
        {
            execute(idOcorrenciaFilaEmail);
        }


        private void execute(long idOcorrenciaFilaEmail)
        {

            this.nome = "fnc_ocorrencia_processar_motafilaemail_posicaoveiculo";
            // The id stays a long inside the array and is not narrowed to int.
            this.parametros = new object[] { idOcorrenciaFilaEmail };
        }
    }
}
