/*
 * Repository for PreXmlNfeVeiculo rows with guarded writes on top of the generic Repositorio base.
 * inserir only writes when no row has the same key(), and otherwise returns the stored one.
 * alterar updates only an existing row, and deletar deletes directly. Exceptions are logged and
 * surface as null or false.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
  public class PreXmlNfeVeiculo : Repositorio<Model.ImportacaoModelo.PreXmlNfeVeiculo>, IDisposable
  {
    public PreXmlNfeVeiculo()
    {
    }

    public PreXmlNfeVeiculo(ITransacao trx) : base(trx)
    {
    }

    public Model.ImportacaoModelo.PreXmlNfeVeiculo inserir(Model.ImportacaoModelo.PreXmlNfeVeiculo preXmlNfeVeiculo)
    {
      // A row found under the same key is returned as is, so calling inserir twice with one key
      // inserts once.
      Model.ImportacaoModelo.PreXmlNfeVeiculo preXmlNfeVeiculo1 = this.get(preXmlNfeVeiculo.key());
      Model.ImportacaoModelo.PreXmlNfeVeiculo preXmlNfeVeiculo2;
      if (preXmlNfeVeiculo1 == null)
      {
        try
        {
          preXmlNfeVeiculo1 = this.insert(preXmlNfeVeiculo);
          preXmlNfeVeiculo2 = preXmlNfeVeiculo1;
        }
        catch (Exception ex)
        {
          // Since insert threw before assigning, preXmlNfeVeiculo1 remains null and null is
          // returned.
          Logger.Logger.error((object) this.ToString(), ex);
          preXmlNfeVeiculo2 = preXmlNfeVeiculo1;
        }
      }
      else
      {
        Logger.Logger.debug((object) this.ToString(), "PreXmlNfeVeiculo :" + preXmlNfeVeiculo.keyToString() + " Já existe");
        return preXmlNfeVeiculo1;
      }
      return preXmlNfeVeiculo2;
    }

    public bool alterar(Model.ImportacaoModelo.PreXmlNfeVeiculo preXmlNfeVeiculo)
    {
      // Unknown keys are logged at debug level and give false without calling update.
      if (this.get(preXmlNfeVeiculo.key()) != null)
      {
        try
        {
          this.update(preXmlNfeVeiculo);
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
        Logger.Logger.debug((object) this.ToString(), "PreXmlNfeVeiculo :" + preXmlNfeVeiculo.keyToString() + " Não Existe");
        return false;
      }
    }

    public bool deletar(Model.ImportacaoModelo.PreXmlNfeVeiculo preXmlNfeVeiculo)
    {
      try
      {
        // No existence check is made; true only means delete finished without throwing.
        this.delete(preXmlNfeVeiculo);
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
