/*
 * Repository for PreXmlNfeTransportadora rows built on the generic Repositorio base. inserir first
 * checks get(key()) and returns any stored row instead of writing a duplicate. alterar writes only
 * when that lookup finds a row. deletar calls delete without a check. Every base call is wrapped
 * so that exceptions are logged and the method returns null or false.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
  public class PreXmlNfeTransportadora : Repositorio<Model.ImportacaoModelo.PreXmlNfeTransportadora>, IDisposable
  {
    public PreXmlNfeTransportadora()
    {
    }

    public PreXmlNfeTransportadora(ITransacao trx) : base(trx)
    {
    }

    public Model.ImportacaoModelo.PreXmlNfeTransportadora inserir(Model.ImportacaoModelo.PreXmlNfeTransportadora preXmlNfeTransportadora)
    {
      // The argument's key fields must be filled before this call, since they alone decide whether
      // a row already exists.
      Model.ImportacaoModelo.PreXmlNfeTransportadora preXmlNfeTransportadora1 = this.get(preXmlNfeTransportadora.key());
      Model.ImportacaoModelo.PreXmlNfeTransportadora preXmlNfeTransportadora2;
      if (preXmlNfeTransportadora1 == null)
      {
        try
        {
          preXmlNfeTransportadora1 = this.insert(preXmlNfeTransportadora);
          preXmlNfeTransportadora2 = preXmlNfeTransportadora1;
        }
        catch (Exception ex)
        {
          // The failed insert left preXmlNfeTransportadora1 null, so null is what the caller
          // receives.
          Logger.Logger.error((object) this.ToString(), ex);
          preXmlNfeTransportadora2 = preXmlNfeTransportadora1;
        }
      }
      else
      {
        Logger.Logger.debug((object) this.ToString(), "PreXmlNfeTransportadora :" + preXmlNfeTransportadora.keyToString() + " Já existe");
        return preXmlNfeTransportadora1;
      }
      return preXmlNfeTransportadora2;
    }

    public bool alterar(Model.ImportacaoModelo.PreXmlNfeTransportadora preXmlNfeTransportadora)
    {
      // False is returned both for an unknown key and for an exception from update; only the log
      // shows which.
      if (this.get(preXmlNfeTransportadora.key()) != null)
      {
        try
        {
          this.update(preXmlNfeTransportadora);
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
        Logger.Logger.debug((object) this.ToString(), "PreXmlNfeTransportadora :" + preXmlNfeTransportadora.keyToString() + " Não Existe");
        return false;
      }
    }

    public bool deletar(Model.ImportacaoModelo.PreXmlNfeTransportadora preXmlNfeTransportadora)
    {
      try
      {
        // Without a preceding lookup, true just means delete raised no exception.
        this.delete(preXmlNfeTransportadora);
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
