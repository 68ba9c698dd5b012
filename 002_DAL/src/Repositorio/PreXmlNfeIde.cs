/*
 * Repository for PreXmlNfeIde rows with guarded inserir, alterar and deletar wrappers over the
 * generic Repositorio base. The first two check for an existing row by key() before writing. All
 * three turn exceptions into an error log entry and a null or false result.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
  public class PreXmlNfeIde : Repositorio<Model.ImportacaoModelo.PreXmlNfeIde>, IDisposable
  {
    public PreXmlNfeIde()
    {
    }

    public PreXmlNfeIde(ITransacao trx) : base(trx)
    {
    }

    public Model.ImportacaoModelo.PreXmlNfeIde inserir(Model.ImportacaoModelo.PreXmlNfeIde preXmlNfeIde)
    {
      // If a row with this key already exists, it is returned and nothing is inserted, which makes
      // a repeated inserir call harmless.
      Model.ImportacaoModelo.PreXmlNfeIde preXmlNfeIde1 = this.get(preXmlNfeIde.key());
      Model.ImportacaoModelo.PreXmlNfeIde preXmlNfeIde2;
      if (preXmlNfeIde1 == null)
      {
        try
        {
          preXmlNfeIde1 = this.insert(preXmlNfeIde);
          preXmlNfeIde2 = preXmlNfeIde1;
        }
        catch (Exception ex)
        {
          // Because insert threw before assigning, preXmlNfeIde1 is still null and the method
          // returns null.
          Logger.Logger.error((object) this.ToString(), ex);
          preXmlNfeIde2 = preXmlNfeIde1;
        }
      }
      else
      {
        Logger.Logger.debug((object) this.ToString(), "PreXmlNfeIde :" + preXmlNfeIde.keyToString() + " Já existe");
        return preXmlNfeIde1;
      }
      return preXmlNfeIde2;
    }

    public bool alterar(Model.ImportacaoModelo.PreXmlNfeIde preXmlNfeIde)
    {
      // update runs only when the key already exists; a missing row is logged at debug level and
      // returns false.
      if (this.get(preXmlNfeIde.key()) != null)
      {
        try
        {
          this.update(preXmlNfeIde);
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
        Logger.Logger.debug((object) this.ToString(), "PreXmlNfeIde :" + preXmlNfeIde.keyToString() + " Não Existe");
        return false;
      }
    }

    public bool deletar(Model.ImportacaoModelo.PreXmlNfeIde preXmlNfeIde)
    {
      try
      {
        // No existence check is done; false means only that delete threw.
        this.delete(preXmlNfeIde);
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
