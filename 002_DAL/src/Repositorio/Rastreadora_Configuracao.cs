/*
 * Finds a tracker's configuration row within a grupo and empresa.
 */
using DAL.Repositorio.Base;
using System;
using System.Linq;

namespace DAL.Repositorio
{
  public class Rastreadora_Configuracao : Repositorio<Model.Rastreadora_Configuracao>, IDisposable
  {
    public Rastreadora_Configuracao()
    {
    }

    public Rastreadora_Configuracao(ITransacao trx) : base(trx)
    {
    }

    public Model.Rastreadora_Configuracao select(int pGrupo, int pEmpresa, int pIdRastreadora)
    {
      // All three values must match. FirstOrDefault gives the default when no row exists, and if
      // several rows match, which one comes first is not fixed by this query.
      return this.getWhere((System.Linq.Expressions.Expression<Func<Model.Rastreadora_Configuracao, bool>>) (x => x.grupo == pGrupo && (int) x.empresa == (int) pEmpresa && x.idrastreadora == pIdRastreadora)).FirstOrDefault<Model.Rastreadora_Configuracao>();
    }
  }
}
