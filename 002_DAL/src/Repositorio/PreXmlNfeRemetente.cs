/*
 * Repository for PreXmlNfeRemetente rows with guarded writes over the generic Repositorio base.
 * inserir and alterar both begin with get(key()): inserir skips the write when a row exists, while
 * alterar requires one. Any exception from insert, update or delete is logged and becomes a null
 * or false result rather than propagating.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
  public class PreXmlNfeRemetente : Repositorio<Model.ImportacaoModelo.PreXmlNfeRemetente>, IDisposable
  {
    public PreXmlNfeRemetente()
    {
    }

    public PreXmlNfeRemetente(ITransacao trx) : base(trx)
    {
    }

    public Model.ImportacaoModelo.PreXmlNfeRemetente inserir(Model.ImportacaoModelo.PreXmlNfeRemetente preXmlNfeRemetente)
    {
      // A hit here short-circuits the insert and returns the stored row, not the argument.
      Model.ImportacaoModelo.PreXmlNfeRemetente preXmlNfeRemetente1 = this.get(preXmlNfeRemetente.key());
      Model.ImportacaoModelo.PreXmlNfeRemetente preXmlNfeRemetente2;
      if (preXmlNfeRemetente1 == null)
      {
        try
        {
          preXmlNfeRemetente1 = this.insert(preXmlNfeRemetente);
          preXmlNfeRemetente2 = preXmlNfeRemetente1;
        }
        catch (Exception ex)
        {
          // The assignment inside try never ran, so preXmlNfeRemetente1 is still null and null is
          // returned.
          Logger.Logger.error((object) this.ToString(), ex);
          preXmlNfeRemetente2 = preXmlNfeRemetente1;
        }
      }
      else
      {
        Logger.Logger.debug((object) this.ToString(), "PreXmlNfeRemetente :" + preXmlNfeRemetente.keyToString() + " Já existe");
        return preXmlNfeRemetente1;
      }
      return preXmlNfeRemetente2;
    }

    public bool alterar(Model.ImportacaoModelo.PreXmlNfeRemetente preXmlNfeRemetente)
    {
      // A missing key is only logged at debug level and reported as false.
      if (this.get(preXmlNfeRemetente.key()) != null)
      {
        try
        {
          this.update(preXmlNfeRemetente);
          return true;
        }
        catch (Exception ex)
        {
          Logger.Logger.error((object) this.ToString(), ex);
          return false;
        }
      }
      else
      {
        Logger.Logger.debug((object) this.ToString(), "PreXmlNfeRemetente :" + preXmlNfeRemetente.keyToString() + " Não Existe");
        return false;
      }
    }

    public bool deletar(Model.ImportacaoModelo.PreXmlNfeRemetente preXmlNfeRemetente)
    {
      try
      {
        // No prior lookup is made; true only means delete returned normally.
        this.delete(preXmlNfeRemetente);
        return true;
      }
      catch (Exception ex)
      {
        Logger.Logger.error((object) this.ToString(), ex);
      }
      return false;
    }
  }
}
