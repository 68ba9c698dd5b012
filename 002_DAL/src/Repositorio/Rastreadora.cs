/*
 * Runs three tracker-related database functions and returns the first row each one yields. Every
 * method first builds a parameter summary in a StringBuilder. It then calls executaFuncao with a
 * function object whose int arguments are wrapped as int?, and logs the summary at debug level
 * only after the call returns. Exceptions are logged as errors and give null, which is also the
 * result when the function returns no rows.
 */
using DAL.Repositorio.Base;
using DAL.Repositorio.FuncaoSchema.Ixlanor;
using Logger;
using Model.FuncaoSchema.Ixlanor;
using System;
using System.Linq;
using System.Text;

namespace DAL.Repositorio
{
  public class Rastreadora : Repositorio<Model.Rastreadora>, IDisposable
  {
    public Rastreadora()
    {
    }

    public Rastreadora(ITransacao trx) : base(trx)
    {
    }

    public RetGeraDadosMacroRastreadora GeraDadosMacro(int pGrupo, int pEmpresa, int pIdRastreadora)
    {
      RetGeraDadosMacroRastreadora dadosMacroRastreadora = (RetGeraDadosMacroRastreadora) null;
      StringBuilder stringBuilder = new StringBuilder();
      // For example, GeraDadosMacro(1, 2, 3) logs "GeraDadosMacro grupo 1, empresa 2,
      // idRastreadaora 3, " after a successful call.
      stringBuilder.AppendFormat("grupo {0}, ", (object) pGrupo);
      stringBuilder.AppendFormat("empresa {0}, ", (object) pEmpresa);
      stringBuilder.AppendFormat("idRastreadaora {0}, ", (object) pIdRastreadora);
      try
      {
        dadosMacroRastreadora = this.executaFuncao<RetGeraDadosMacroRastreadora>((FuncaoBase<RetGeraDadosMacroRastreadora>) new GeraDadosMacroRastreadora(new int?(pGrupo), new int?(pEmpresa), new int?(pIdRastreadora))).FirstOrDefault<RetGeraDadosMacroRastreadora>();
        Logger.Logger.debug((object) this.ToString(), "GeraDadosMacro " + stringBuilder.ToString());
      }
      catch (Exception ex)
      {
        Logger.Logger.error((object) this.ToString(), ex);
      }
      return dadosMacroRastreadora;
    }

    public RetPadrao AtualizaSenhaConfiguracaoRastreadora(int pIdRastreadoraConfiguracao, string pSenha)
    {
      RetPadrao retPadrao = (RetPadrao) null;
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.AppendFormat("idRastreadoraConfiguracao {0}, ", (object) pIdRastreadoraConfiguracao);
      // The password is replaced by "***" in the summary, so the debug line never contains pSenha;
      // keep it masked if this changes.
      stringBuilder.AppendFormat("senha {0}, ", (object) "***");
      try
      {
        // The full name selects the function class from FuncaoSchema.Ixlanor rather than this
        // method of the same name; the real pSenha goes only to that function.
        retPadrao = this.executaFuncao<RetPadrao>((FuncaoBase<RetPadrao>) new DAL.Repositorio.FuncaoSchema.Ixlanor.AtualizaSenhaConfiguracaoRastreadora(new int?(pIdRastreadoraConfiguracao), pSenha)).FirstOrDefault<RetPadrao>();
        Logger.Logger.debug((object) this.ToString(), "AtualizaSenhaConfiguracaoRastreadora " + stringBuilder.ToString());
      }
      catch (Exception ex)
      {
        Logger.Logger.error((object) this.ToString(), ex);
      }
      return retPadrao;
    }

    public RetPadrao ProcessaMacrosAdmnistradora(int pIdRastreadora, int pCodigoMacro, string pDescricaoMacro, bool pDeletarRegistros)
    {
      RetPadrao retPadrao = (RetPadrao) null;
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.AppendFormat("idrastreadora {0}, ", (object) pIdRastreadora);
      stringBuilder.AppendFormat("codigoMacro {0}, ", (object) pCodigoMacro);
      stringBuilder.AppendFormat("DescricaoMacro {0}, ", (object) pDescricaoMacro);
      // A bool formats as True or False in this summary.
      stringBuilder.AppendFormat("deletarRegistros {0}, ", (object) pDeletarRegistros);
      try
      {
        // pDeletarRegistros is handed straight to ProcessaMacrosRastreadora, and this method does
        // nothing else with it.
        retPadrao = this.executaFuncao<RetPadrao>((FuncaoBase<RetPadrao>) new ProcessaMacrosRastreadora(new int?(pIdRastreadora), new int?(pCodigoMacro), pDescricaoMacro, pDeletarRegistros)).FirstOrDefault<RetPadrao>();
        Logger.Logger.debug((object) this.ToString(), "ProcessaMacrosAdmnistradora " + stringBuilder.ToString());
      }
      catch (Exception ex)
      {
        Logger.Logger.error((object) this.ToString(), ex);
      }
      return retPadrao;
    }
  }
}
