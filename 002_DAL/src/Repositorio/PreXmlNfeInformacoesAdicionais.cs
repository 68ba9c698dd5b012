/*
 * Repository for PreXmlNfeInformacoesAdicionais rows over the generic Repositorio base. inserir
 * writes only when no row exists under the same key() and otherwise returns the stored one.
 * alterar updates only an existing row. deletar calls delete directly. Exceptions from the base
 * calls never escape: they are logged through Logger.Logger.error and the caller gets null or
 * false.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
  public class PreXmlNfeInformacoesAdicionais : Repositorio<Model.ImportacaoModelo.PreXmlNfeInformacoesAdicionais>, IDisposable
  {
    public PreXmlNfeInformacoesAdicionais()
    {
    }

    public PreXmlNfeInformacoesAdicionais(ITransacao trx) : base(trx)
    {
    }

    public Model.ImportacaoModelo.PreXmlNfeInformacoesAdicionais inserir(Model.ImportacaoModelo.PreXmlNfeInformacoesAdicionais preXmlNfeInformacoesAdicionais)
    {
      // The lookup uses the argument's key(), so its key fields must already be set; the rest of
      // its values are ignored when a match is found.
      Model.ImportacaoModelo.PreXmlNfeInformacoesAdicionais informacoesAdicionais = this.get(preXmlNfeInformacoesAdicionais.key());
      Model.ImportacaoModelo.PreXmlNfeInformacoesAdicionais informacoesAdicionais1;
      if (informacoesAdicionais == null)
      {
        try
        {
          informacoesAdicionais = this.insert(preXmlNfeInformacoesAdicionais);
          informacoesAdicionais1 = informacoesAdicionais;
        }
        catch (Exception ex)
        {
          // informacoesAdicionais is still null at this point, since insert threw before assigning
          // it, so a failed insert yields null.
          Logger.Logger.error((object) this.ToString(), ex);
          informacoesAdicionais1 = informacoesAdicionais;
        }
      }
      else
      {
        Logger.Logger.debug((object) this.ToString(), "PreXmlNfeInformacoesAdicionais :" + preXmlNfeInformacoesAdicionais.keyToString() + " Já existe");
        return informacoesAdicionais;
      }
      return informacoesAdicionais1;
    }

    public bool alterar(Model.ImportacaoModelo.PreXmlNfeInformacoesAdicionais preXmlNfeInformacoesAdicionais)
    {
      // Two cases return false: the key is not found, or update throws.
      if (this.get(preXmlNfeInformacoesAdicionais.key()) != null)
      {
        try
        {
          this.update(preXmlNfeInformacoesAdicionais);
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
        Logger.Logger.debug((object) this.ToString(), "PreXmlNfeInformacoesAdicionais :" + preXmlNfeInformacoesAdicionais.keyToString() + " Não Existe");
        return false;
      }
    }

    public bool deletar(Model.ImportacaoModelo.PreXmlNfeInformacoesAdicionais preXmlNfeInformacoesAdicionais)
    {
      try
      {
        // Unlike alterar, this does not look the row up first; true only means delete completed
        // without an exception.
        this.delete(preXmlNfeInformacoesAdicionais);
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
