/*
 * Returns as a list every OcorrenciaFilaEmailArquivoBinario row whose idOcorrenciaFilaEmail equals
 * the given id.
 */
using Model;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    public class OcorrenciaFilaEmailArquivoBinario
    {
        public List<Model.OcorrenciaFilaEmailArquivoBinario> buscaTodosPorId(long idOcorrenciaFilaEmail)
        {
            return new DAL.Repositorio.OcorrenciaFilaEmailArquivoBinario().getWhere(x => x.idOcorrenciaFilaEmail == idOcorrenciaFilaEmail).ToList();
        }
    }
}
