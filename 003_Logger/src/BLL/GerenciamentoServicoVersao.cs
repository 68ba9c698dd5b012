/*
 * Records a version entry for a service through the version repository. Any exception from
 * creating the repository or inserting is caught and discarded, so callers never see a failure.
 */
using Logger.Util;
using Logger.Util.Constants;
using Logger.DAL.Repositorio;
using System;
using System.Net.Security;

namespace Logger.BLL
{
    public class GerenciamentoServicoVersao
    {
        public void versao(Model.GerenciamentoServicoVersao gerenciamentoServicoVersao)
        {
            try
            {
                DAL.Repositorio.GerenciamentoServicoVersao GerenciamentoServicoVersao = new DAL.Repositorio.GerenciamentoServicoVersao();
                GerenciamentoServicoVersao.inserir(gerenciamentoServicoVersao);

            }
            catch (Exception)
            {
            }

        }
    }
}
