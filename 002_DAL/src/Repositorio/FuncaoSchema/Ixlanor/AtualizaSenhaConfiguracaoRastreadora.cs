/*
 * Builds a call to ixlanor.fnc_atualizasenha_rastreadoraconfiguracao with a configuration id and a
 * password. The class also implements FuncaoBase over RetPadrao.
 */
using System;

namespace DAL.Repositorio.FuncaoSchema.Ixlanor
{
    public class AtualizaSenhaConfiguracaoRastreadora : Funcao, Base.FuncaoBase<Model.FuncaoSchema.Ixlanor.RetPadrao>
    {
        public AtualizaSenhaConfiguracaoRastreadora(Int32? pIdConfigRastreadora, String pSenha)
        {
            execute(pIdConfigRastreadora, pSenha);
        }

        private void execute(Int32? pIdConfigRastreadora, String pSenha)
        {
            nome = @"ixlanor.fnc_atualizasenha_rastreadoraconfiguracao";
            // A null id or password is bound as DBNull in @p0 or @p1.
            parametros = new object[] { pIdConfigRastreadora, pSenha };
        }
    }
}
