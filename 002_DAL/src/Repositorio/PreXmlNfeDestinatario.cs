/*
 * Repository for PreXmlNfeDestinatario rows built on the generic Repositorio base. It adds insert,
 * update and delete wrappers that log failures instead of throwing. inserir and alterar both look
 * the record up by key() first, so the key fields must be set before calling them; deletar skips
 * that lookup. Every wrapper catches any exception from the base call, logs it and reports failure
 * only through its return value.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
  public class PreXmlNfeDestinatario : Repositorio<Model.ImportacaoModelo.PreXmlNfeDestinatario>, IDisposable
  {
    public PreXmlNfeDestinatario()
    {
    }

    public PreXmlNfeDestinatario(ITransacao trx) : base(trx)
    {
    }

    public Model.ImportacaoModelo.PreXmlNfeDestinatario inserir(Model.ImportacaoModelo.PreXmlNfeDestinatario preXmlNfeDestinatario)
    {
      // An existing row wins: if one is found under the same key, it is returned unchanged and the
      // argument's values are never written.
      Model.ImportacaoModelo.PreXmlNfeDestinatario preXmlNfeDestinatario1 = this.get(preXmlNfeDestinatario.key());
      Model.ImportacaoModelo.PreXmlNfeDestinatario preXmlNfeDestinatario2;
      if (preXmlNfeDestinatario1 == null)
      {
        try
        {
          preXmlNfeDestinatario1 = this.insert(preXmlNfeDestinatario);
          preXmlNfeDestinatario2 = preXmlNfeDestinatario1;
        }
        catch (Exception ex)
        {
          // preXmlNfeDestinatario1 is still null here because insert threw before the assignment,
          // so a failed insert returns null.
          Logger.Logger.error((object) this.ToString(), ex);
          preXmlNfeDestinatario2 = preXmlNfeDestinatario1;
        }
      }
      else
      {
        Logger.Logger.debug((object) this.ToString(), "PreXmlNfeDestinatario :" + preXmlNfeDestinatario.keyToString() + " Já existe");
        return preXmlNfeDestinatario1;
      }
      return preXmlNfeDestinatario2;
    }

    public bool alterar(Model.ImportacaoModelo.PreXmlNfeDestinatario preXmlNfeDestinatario)
    {
      // False comes back both when no row has this key and when update throws, so the result alone
      // can't tell the two apart.
      if (this.get(preXmlNfeDestinatario.key()) != null)
      {
        try
        {
          this.update(preXmlNfeDestinatario);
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
        Logger.Logger.debug((object) this.ToString(), "PreXmlNfeDestinatario :" + preXmlNfeDestinatario.keyToString() + " Não Existe");
        return false;
      }
    }

    public bool deletar(Model.ImportacaoModelo.PreXmlNfeDestinatario preXmlNfeDestinatario)
    {
      try
      {
        // There is no lookup first; true only means delete did not throw.
        this.delete(preXmlNfeDestinatario);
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
