/*
 * Calls a database function for one shipment-schedule integration record by its id and returns the
 * first result row.
 */
using DAL.Repositorio.Base;
using DAL.Repositorio.FuncaoSchema.Manutencao;
using Logger;
using Model.FuncaoSchema.Manutencao;
using System;
using System.Linq;
using System.Text;

namespace DAL.Repositorio
{
  public class ProgramacaoEmbarque : Repositorio<IntegracaoIntechLogProgramacaoEmbarqueSelect>, IDisposable
  {
    public ProgramacaoEmbarque()
    {
    }

    public ProgramacaoEmbarque(ITransacao trx) : base(trx)
    {
    }

    public IntegracaoIntechLogProgramacaoEmbarqueSelect IntegracaoIntechlogProgramacaoEmbarqueSelect(int pIdIntegracaoProgramacaoEmbarque)
    {
      // Stays null if the function throws or returns no rows, so callers must handle null.
      IntegracaoIntechLogProgramacaoEmbarqueSelect programacaoEmbarqueSelect = (IntegracaoIntechLogProgramacaoEmbarqueSelect) null;
      try
      {
        // The parameter text feeds only the debug line, which is written after the call succeeds;
        // a failing call logs just the exception.
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.AppendFormat("IdIntegracaoProgramacaoEmbarque {0}, ", (object) pIdIntegracaoProgramacaoEmbarque);
        // The full name picks the function class from FuncaoSchema.Manutencao rather than this
        // method of the same name. executaFuncao runs that class, and only the first row is kept.
        programacaoEmbarqueSelect = this.executaFuncao<IntegracaoIntechLogProgramacaoEmbarqueSelect>((FuncaoBase<IntegracaoIntechLogProgramacaoEmbarqueSelect>) new DAL.Repositorio.FuncaoSchema.Manutencao.IntegracaoIntechlogProgramacaoEmbarqueSelect(pIdIntegracaoProgramacaoEmbarque)).FirstOrDefault<IntegracaoIntechLogProgramacaoEmbarqueSelect>();
        Logger.Logger.debug((object) this.ToString(), "IntegracaoIntechlogProgramacaoEmbarqueSelect" + stringBuilder.ToString());
      }
      catch (Exception ex)
      {
        Logger.Logger.error((object) this.ToString(), ex);
      }
      return programacaoEmbarqueSelect;
    }
  }
}
