/*
 * Finds the vehicle row linked to an antenna number within one tracker configuration and account.
 */
using DAL.Repositorio.Base;
using System;
using System.Linq;

namespace DAL.Repositorio
{
  public class Rastreadora_Veiculo : Repositorio<Model.Rastreadora_Veiculo>, IDisposable
  {
    public Rastreadora_Veiculo()
    {
    }

    public Rastreadora_Veiculo(ITransacao trx) : base(trx)
    {
    }

    public Model.Rastreadora_Veiculo select(int pIdRastCfg, long pIdRastCta, string pNumeroAntena)
    {
      // pIdRastCta is a long, matching idrastcta; all three values must match, and no match gives
      // the default.
      return this.getWhere((System.Linq.Expressions.Expression<Func<Model.Rastreadora_Veiculo, bool>>) (x => x.idrastcfg == pIdRastCfg && x.idrastcta == pIdRastCta && x.numeroantena == pNumeroAntena)).FirstOrDefault<Model.Rastreadora_Veiculo>();
    }
  }
}
