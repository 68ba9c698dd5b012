/*
 * Wraps two database functions that import delivery schedules: one takes a single schedule's
 * fields, the other processes a stored EDI file. Each builds a function object from its arguments,
 * runs it through executaFuncao and keeps only the first returned row. Any exception becomes an
 * error log entry and a null result. Results are the Model.FuncaoSchema.Ixlanor types, while the
 * function objects come from DAL.Repositorio.FuncaoSchema.Ixlanor.
 */
using DAL.Repositorio.Base;
using DAL.Repositorio.FuncaoSchema.Ixlanor;
using System;
using System.Linq;

namespace DAL.Repositorio
{
  public class ProgramacaoEntrega : Repositorio<Model.ProgramacaoEntrega>, IDisposable
  {
    public ProgramacaoEntrega()
    {
    }

    public ProgramacaoEntrega(ITransacao trx) : base(trx)
    {
    }

    /// <summary>
    /// All arguments are forwarded positionally to the ProgramacaoEntregaProcessarImportacao
    /// constructor in this same order. Most are strings, so adding or reordering a parameter on one
    /// side only still compiles but silently swaps values. sequencia is nullable and passed through
    /// unchanged, and the two deadline dates arrive as strings, not parsed here.
    /// </summary>
    public Model.FuncaoSchema.Ixlanor.ProgramacaoEntregaProcessarImportacao programacaoEntregaProcessarImportacao(int tipoIntegracao, int codigoUsuario, int tipoInclusao, int grupo, int empresa, int filial, int unidade, int? sequencia, string vpc, string railHead, string shipmentNumber, string ediControlNo, string carrier, string Quote, string salesOrder, string identificacaoIntercambio, string razaoSocialRemetente, string pcPaisRemetente, string ufRemetente, string cidadeRemetente, string enderecoRemetente, string cepRemetente, string identificationCodeRemetente, string dataPrazoInicial, string dataPrazoFinal, string interchangeIdCliente, string interchangeIdTransportadora, string material, string materialDescription, string destinationCode, string destinationCity, string destinationState, string destinationName, string serialNumber, string vehicle, string vehicleName, string vehicleType, string accessory, string specialInstructions)
    {
      // Null is returned when the function throws or yields no rows; no debug line is written on
      // success.
      Model.FuncaoSchema.Ixlanor.ProgramacaoEntregaProcessarImportacao processarImportacao = (Model.FuncaoSchema.Ixlanor.ProgramacaoEntregaProcessarImportacao) null;
      try
      {
        processarImportacao = this.executaFuncao<Model.FuncaoSchema.Ixlanor.ProgramacaoEntregaProcessarImportacao>((FuncaoBase<Model.FuncaoSchema.Ixlanor.ProgramacaoEntregaProcessarImportacao>) new ProgramacaoEntregaProcessarImportacao(tipoIntegracao, codigoUsuario, tipoInclusao, grupo, empresa, filial, unidade, sequencia, vpc, railHead, shipmentNumber, ediControlNo, carrier, Quote, salesOrder, identificacaoIntercambio, razaoSocialRemetente, pcPaisRemetente, ufRemetente, cidadeRemetente, enderecoRemetente, cepRemetente, identificationCodeRemetente, dataPrazoInicial, dataPrazoFinal, interchangeIdCliente, interchangeIdTransportadora, material, materialDescription, destinationCode, destinationCity, destinationState, destinationName, serialNumber, vehicle, vehicleName, vehicleType, accessory, specialInstructions)).FirstOrDefault<Model.FuncaoSchema.Ixlanor.ProgramacaoEntregaProcessarImportacao>();
      }
      catch (Exception ex)
      {
        Logger.Logger.error((object) this.ToString(), ex);
      }
      return processarImportacao;
    }

    /// <summary>
    /// idarquivoedi may be null and parametrosadd is forwarded as given; the argument order must
    /// match the ProgramacaoEntregaProcessarArquivoEdi constructor.
    /// </summary>
    public Model.FuncaoSchema.Ixlanor.ProgramacaoEntregaProcessarArquivoEdi programacaoEntregaProcessarArquivoEdi(int codigoUsuario, int grupo, int empresa, int filial, int unidade, string embarcadora, int? idarquivoedi, string parametrosadd)
    {
      Model.FuncaoSchema.Ixlanor.ProgramacaoEntregaProcessarArquivoEdi processarArquivoEdi = (Model.FuncaoSchema.Ixlanor.ProgramacaoEntregaProcessarArquivoEdi) null;
      try
      {
        processarArquivoEdi = this.executaFuncao<Model.FuncaoSchema.Ixlanor.ProgramacaoEntregaProcessarArquivoEdi>((FuncaoBase<Model.FuncaoSchema.Ixlanor.ProgramacaoEntregaProcessarArquivoEdi>) new ProgramacaoEntregaProcessarArquivoEdi(codigoUsuario, grupo, empresa, filial, unidade, embarcadora, idarquivoedi, parametrosadd)).FirstOrDefault<Model.FuncaoSchema.Ixlanor.ProgramacaoEntregaProcessarArquivoEdi>();
      }
      catch (Exception ex)
      {
        Logger.Logger.error((object) this.ToString(), ex);
      }
      return processarArquivoEdi;
    }
  }
}
