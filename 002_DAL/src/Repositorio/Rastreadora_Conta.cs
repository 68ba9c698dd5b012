/*
 * Looks up a tracker account by configuration id and account code.
 */
using DAL.Repositorio.Base;
using System;
using System.Linq;

namespace DAL.Repositorio
{
  public class Rastreadora_Conta : Repositorio<Model.Rastreadora_Conta>, IDisposable
  {
    public Rastreadora_Conta()
    {
    }

    public Rastreadora_Conta(ITransacao trx) : base(trx)
    {
    }

    public Model.Rastreadora_Conta select(int pIdRastCfg, string pCodigoConta)
    {
      // Both values must match; FirstOrDefault yields the default when no account has this code
      // under that configuration.
      return this.getWhere((System.Linq.Expressions.Expression<Func<Model.Rastreadora_Conta, bool>>) (x => x.idrastcfg == pIdRastCfg && x.codigoconta == pCodigoConta)).FirstOrDefault<Model.Rastreadora_Conta>();
    }
  }
}
