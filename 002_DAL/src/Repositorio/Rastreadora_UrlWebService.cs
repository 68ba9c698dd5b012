/*
 * Looks up the web service address row for one tracker.
 */
using DAL.Repositorio.Base;
using DAL.Repositorio.FuncaoSchema.Ixlanor;
using System;
using System.Linq;

namespace DAL.Repositorio
{
  public class Rastreadora_UrlWebService : Repositorio<Model.Rastreadora_UrlWebService>, IDisposable
  {
    public Rastreadora_UrlWebService()
    {
    }

    public Rastreadora_UrlWebService(ITransacao trx) : base(trx)
    {
    }

    public Model.Rastreadora_UrlWebService select(int pIdRastreadora)
    {
      // Only idrastreadora is filtered, so when a tracker has several rows the first one the query
      // returns is used, and no row gives the default.
      return this.getWhere((System.Linq.Expressions.Expression<Func<Model.Rastreadora_UrlWebService, bool>>) (x => x.idrastreadora == pIdRastreadora)).FirstOrDefault<Model.Rastreadora_UrlWebService>();
    }
  }
}
