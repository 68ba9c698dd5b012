/*
 * Repository for PreXmlNfeTotal rows on the generic Repositorio base. It adds key-checked inserir
 * and alterar, plus a direct deletar. Failures from the base calls are caught, sent to
 * Logger.Logger.error and reported as null from inserir or false from the other two.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
  public class PreXmlNfeTotal : Repositorio<Model.ImportacaoModelo.PreXmlNfeTotal>, IDisposable
  {
    public PreXmlNfeTotal()
    {
    }

    public PreXmlNfeTotal(ITransacao trx) : base(trx)
    {
    }

    public Model.ImportacaoModelo.PreXmlNfeTotal inserir(Model.ImportacaoModelo.PreXmlNfeTotal preXmlNfeTotal)
    {
      // The key of the argument drives the lookup; when a stored row matches, it is returned and
      // the argument is discarded.
      Model.ImportacaoModelo.PreXmlNfeTotal preXmlNfeTotal1 = this.get(preXmlNfeTotal.key());
      Model.ImportacaoModelo.PreXmlNfeTotal preXmlNfeTotal2;
      if (preXmlNfeTotal1 == null)
      {
        try
        {
          preXmlNfeTotal1 = this.insert(preXmlNfeTotal);
          preXmlNfeTotal2 = preXmlNfeTotal1;
        }
        catch (Exception ex)
        {
          // insert threw before assigning, so preXmlNfeTotal1 is still null and the method returns
          // null.
          Logger.Logger.error((object) this.ToString(), ex);
          preXmlNfeTotal2 = preXmlNfeTotal1;
        }
      }
      else
      {
        Logger.Logger.debug((object) this.ToString(), "PreXmlNfeTotal :" + preXmlNfeTotal.keyToString() + " Já existe");
        return preXmlNfeTotal1;
      }
      return preXmlNfeTotal2;
    }

    public bool alterar(Model.ImportacaoModelo.PreXmlNfeTotal preXmlNfeTotal)
    {
      // Only an existing row is updated. False covers both a missing key and an exception.
      if (this.get(preXmlNfeTotal.key()) != null)
      {
        try
        {
          this.update(preXmlNfeTotal);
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
        Logger.Logger.debug((object) this.ToString(), "PreXmlNfeTotal :" + preXmlNfeTotal.keyToString() + " Não Existe");
        return false;
      }
    }

    public bool deletar(Model.ImportacaoModelo.PreXmlNfeTotal preXmlNfeTotal)
    {
      try
      {
        // true only means delete did not throw; no lookup is made first.
        this.delete(preXmlNfeTotal);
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
