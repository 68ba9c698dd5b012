/*
 * Imports traffic fines from the Smartec web service for the vehicles listed by
 * ListarVeiculoProprio and stores them through the vehicle repository. ImportarInfracao checks the
 * URL and token, computes the search start date, then for each RENAVAM builds a request, calls the
 * service and checks the reply with ProcessarRetornoInfracao. Only a reply with no error is passed
 * to GravarRetornoInfracao, which stores each fine it contains. Failures for one vehicle or one
 * fine do not stop the others; their messages are joined by new lines into the single result
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.IntegracaoVeiculo;
using Model.IntegracaoVeiculo.SmarTec;
using Newtonsoft.Json;
using DAL.Repositorio;
using Model.FuncaoSchema.Ixlanor;
using System.Web.Script.Serialization;
using System.Globalization;

namespace BLL.IntegracaoVeiculo.Smartec
{
    public class Smartec
    {
        public retIntegracaoVeiculo ImportarInfracao(int grupo, int empresa, long idCadastroIntegracao, string token, int? quantidadeDiasAnterior)
        {
            retIntegracaoVeiculo retorno = new retIntegracaoVeiculo();            
            retInfracaoDadosEnvio pDadosEnvio;
            retConsultaWS retRetornoWS = new retConsultaWS();
            BLL.Integracao.Url url = new BLL.Integracao.Url();
            string api = "api/Infracoes";

            // The service base address is the URL stored for this integration registration;
            // without one, no request is made at all.
            Model.Integracao.Url urlEmpresa = url.buscarPorCadastroIntegracao(idCadastroIntegracao);

            if (urlEmpresa == null)
            {
                retorno.erro = true;
                retorno.mensagem = $"Não foi localizada a URL para o cadastro de integração com ID {idCadastroIntegracao}.";
                return retorno;
            }

            // Only null is rejected here; an empty token goes on to GerarJsonEnvio, which sends it
            // as null.
            if (token == null)
            {
                retorno.erro = true;
                retorno.mensagem = $"Não foi localizado o token para o cadastro de integração com ID {idCadastroIntegracao}.";
                return retorno;
            }

            // With no value the search goes back 365 days; e.g. 30 gives -30, so DataPesquisa is
            // today minus 30 days formatted dd/MM/yyyy.
            int quantidadeDesc = (quantidadeDiasAnterior ?? 365) * -1;
            string DataPesquisa = (DateTime.Now.AddDays(quantidadeDesc)).ToString("dd/MM/yyyy");

            // One request per RENAVAM; if the list is empty, the result comes back with erro never
            // set and no message.
            foreach (string renavam in ListarVeiculoProprio())
            {
                pDadosEnvio = GerarJsonEnvio(token, renavam, DataPesquisa, "MULTAS");

                retRetornoWS = new SmartecMakeRequestWS().MakeRequestWS(pDadosEnvio, urlEmpresa.url, api);

                // The reply is checked before anything is stored, so a reply that reports an error
                // or cannot be read stores nothing for that vehicle.
                retIntegracaoVeiculo retornoRenavam = ProcessarRetornoInfracao(renavam, retRetornoWS.JsonRetorno);

                if (retornoRenavam.erro)
                {
                    retorno.erro = true;
                    // The first message is assigned alone and later ones are appended after a new
                    // line, so the text has no leading line break.
                    retorno.mensagem += retorno.mensagem != null ? Environment.NewLine + retornoRenavam.mensagem : retornoRenavam.mensagem;
                    Logger.Logger.debug(this.ToString(), $"Renavam {renavam} inválido. Motivo: {retornoRenavam.mensagem}.", null);
                }
                else
                {
                    // The same raw JSON is passed on and deserialized a second time inside
                    // GravarRetornoInfracao.
                    retIntegracaoVeiculo retornoGravacao = GravarRetornoInfracao(grupo, empresa, retRetornoWS.JsonRetorno);
                    if (retornoGravacao.erro)
                    {
                        retorno.erro = true;
                        retorno.mensagem += retorno.mensagem != null ? Environment.NewLine + retornoGravacao.mensagem : retornoGravacao.mensagem;
                    }
                }
            }
            return retorno;
        }

        private retInfracaoDadosEnvio GerarJsonEnvio(string token, string renavan, string datapesquisa, string tipo)
        {
            // Empty strings are sent as null, and Ait, Cnh and Nome are always null in the
            // request.
            retInfracaoDadosEnvio pInfracaoDadosEnvio = new retInfracaoDadosEnvio
            {
                Renavam = string.IsNullOrEmpty(renavan) ? null : renavan,
                Ait = null,
                Cnh = null,
                Nome = null,
                DataPesquisa = string.IsNullOrEmpty(datapesquisa) ? null : datapesquisa,
                Tipo = string.IsNullOrEmpty(tipo) ? null : tipo,
                Token = string.IsNullOrEmpty(token) ? null : token
            };
            return pInfracaoDadosEnvio;
        }

        private List<string> ListarVeiculoProprio()
        {
            // Returns the RENAVAM list from Veiculo.selectByTipoFrota with fleet type 1.
            return new Veiculo().selectByTipoFrota(1);
        }

        private retIntegracaoVeiculo ProcessarRetornoInfracao(string renavam, string pJsonRetorno)
        {
            retIntegracaoVeiculo retorno = new retIntegracaoVeiculo();
            try
            {
                // An empty array (no fines in the period) is no error.
                retImportarInfracao jsonRetorno = new JavaScriptSerializer().Deserialize<List<retImportarInfracao>>(pJsonRetorno).FirstOrDefault();
                // Only the first element is inspected: a non-null IdErro marks the whole reply as
                // an error, using that element's Message.
                if (jsonRetorno != null && jsonRetorno.IdErro != null)
                {
                    retorno.erro = true;
                    retorno.mensagem = $"RENAVAM {renavam}: {jsonRetorno.Message}";
                }
            }
            catch 
            {
                // Any deserialization failure, such as a body that is not a JSON array, becomes an
                // error result for this RENAVAM instead of an exception.
                retorno.erro = true;
                retorno.mensagem = $"RENAVAM {renavam}: Erro ao desserializar o JSON de retorno";
                return retorno;
            }
            return retorno;
        }

        private retIntegracaoVeiculo GravarRetornoInfracao(int grupo, int empresa, string pJsonRetorno)
        {
            retIntegracaoVeiculo retorno = new retIntegracaoVeiculo();
            InfracaoTransitoRegistroProcessarImportacao infracaoTransitoRegistro = null;
            // pt-BR culture is used for dates and amounts, so dates are read day first and an
            // amount like "1.234,56" becomes 1234.56.
            CultureInfo cultura = new CultureInfo("pt-BR");

            // Each returned fine is stored on its own; a field that cannot be read adds that fine's
            // message and the next fine is still stored.
            foreach (var result in new JavaScriptSerializer().Deserialize<List<retImportarInfracao>>(pJsonRetorno))
            {
                try
                {
                    // The infraction moment is data_infracao parsed as a date plus hora_infracao
                    // parsed as a TimeSpan, e.g. "10:30" adds 10 h 30 min; any field that fails to
                    // parse throws and is caught below.
                    infracaoTransitoRegistro = new Veiculo().infracaoTransitoRegistroProcessarImportacao(
                                                   grupo,
                                                   empresa,
                                                   result.placa,
                                                   result.renavam,
                                                   Convert.ToDateTime(DateTime.Parse(result.data_infracao, cultura).Add(TimeSpan.Parse(result.hora_infracao)), cultura),
                                                   Convert.ToDateTime(DateTime.Parse(result.vencimento_infracao, cultura), cultura),
                                                   Convert.ToInt32(result.codigo_infracao, cultura),
                                                   result.descricao,
                                                   Convert.ToDecimal(result.valor_a_pagar, cultura),
                                                   Convert.ToDecimal(result.valor_com_desconto, cultura),
                                                   Convert.ToDecimal(result.desconto_perdido, cultura),
                                                   result.local_infracao,
                                                   result.municipio,
                                                   result.guia,
                                                   result.ait,
                                                   result.codigo_orgao,
                                                   result.boleto);
                }
                catch (Exception ex)
                {
                    retorno.erro = true;
                    // The message names the fine by its ait and carries the exception text;
                    // continue skips the result check below, which would otherwise look at the
                    // previous fine's result.
                    retorno.mensagem += retorno.mensagem != null ? Environment.NewLine + $"Infração {result.ait}: {ex.Message}" : $"Infração {result.ait}: {ex.Message}";
                    continue;
                }

                // A result the repository flags as erro is added to the message too, and the loop
                // goes on with the next fine.
                if (infracaoTransitoRegistro != null && infracaoTransitoRegistro.erro)
                {
                    retorno.erro = true;
                    retorno.mensagem += retorno.mensagem != null ? Environment.NewLine + infracaoTransitoRegistro.mensagem : infracaoTransitoRegistro.mensagem;
                }
            }

            // All error messages of this reply go to the debug log.
            if (retorno.erro)
            {
                Logger.Logger.debug(this.ToString(), retorno.mensagem, null);
            }
            return retorno;
        }
    } 
}
