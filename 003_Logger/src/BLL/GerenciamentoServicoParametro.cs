/*
 * Business layer over the service parameter repository: it reads a service's parameters, updates
 * one by name, and resolves one parameter to a typed value chosen by FormatoCampo. retornaValor
 * looks the name up in a list the caller already has, such as one from consultaParametro. A name
 * not in that list is inserted with its default before use. Each method creates its own repository
 * instance, so no state is kept between calls.
 */
using Logger.DAL.Repositorio;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Logger.Util.Constants.Servicos;
using Logger.Util.Enums;
using Logger.Util;

namespace Logger.BLL
{
    public class GerenciamentoServicoParametro
    {
        public IList<Model.GerenciamentoServicoParametro> consultaParametro(int serviceCode)
        {
            DAL.Repositorio.GerenciamentoServicoParametro GerenciamentoServicoParametro = new DAL.Repositorio.GerenciamentoServicoParametro();
            return GerenciamentoServicoParametro.consultaParametro(serviceCode);
        }

        public void atualizaParametro(int serviceCode, string parametro, string valor)
        {
            DAL.Repositorio.GerenciamentoServicoParametro GerenciamentoServicoParametro = new DAL.Repositorio.GerenciamentoServicoParametro();
            GerenciamentoServicoParametro.atualizaParametro(serviceCode, parametro, valor);
        }

        /// <summary>
        /// Same as the full overload, with visivel set to true.
        /// </summary>
        public object retornaValor(IList<Model.GerenciamentoServicoParametro> parametros, int codigoServico, FormatoCampo formatoCampo, string nomeParametro, string descricaoParametro, string valorPadrao)
        {
            return retornaValor(parametros, codigoServico, formatoCampo, nomeParametro, descricaoParametro, valorPadrao, true);
        }

        public object retornaValor(IList<Model.GerenciamentoServicoParametro> parametros, int codigoServico, FormatoCampo formatoCampo, string nomeParametro, string descricaoParametro, string valorPadrao, bool visivel)
        {
            // If formatoCampo matches none of the six cases below, this bare object is returned
            // unchanged.
            object retorno = new object();
            string valor;

            Model.GerenciamentoServicoParametro gerenciamentoServicoParametro = new Model.GerenciamentoServicoParametro();
            // The cast needs the caller's list to be a List<T> at runtime. Find returns the first
            // entry whose name matches exactly and case-sensitively, or null.
            gerenciamentoServicoParametro = ((List<Model.GerenciamentoServicoParametro>)parametros).Find(x => x.nomeParametro == nomeParametro);

            // An unknown name is persisted with the default, so the next consultaParametro returns
            // it and later calls skip this insert.
            if (gerenciamentoServicoParametro == null)
            {
                DAL.Repositorio.GerenciamentoServicoParametro GerenciamentoServicoParametroDAL = new DAL.Repositorio.GerenciamentoServicoParametro();

                Model.GerenciamentoServicoParametro gerenciamentoServicoParametroInsert = new Model.GerenciamentoServicoParametro()
                {
                    codigoServico = codigoServico,
                    nomeParametro = nomeParametro,
                    descricaoParametro = descricaoParametro,
                    formatoParametro = formatoCampo,
                    valorParametro = valorPadrao,
                    lista = 2,
                    visivel = (visivel == true) ? 1 : 2
                };
                GerenciamentoServicoParametroDAL.insert(gerenciamentoServicoParametroInsert);

                valor = valorPadrao;
            }
            else
            {
                valor = gerenciamentoServicoParametro.valorParametro;
            }

            try
            {
                // Convert uses the current culture for decimal and date text. For example, Boolean
                // accepts "true" or "False", but "1" throws FormatException.
                switch (formatoCampo)
                {
                    case FormatoCampo.Varchar:
                        retorno = Convert.ToString(valor);
                        break;
                    case FormatoCampo.Integer:
                        // Example: a stored "abc" throws, the catch below retries with a default
                        // of "10", and the boxed int 10 is returned.
                        retorno = Convert.ToInt32(valor);
                        break;
                    case FormatoCampo.Boolean:
                        retorno = Convert.ToBoolean(valor);
                        break;
                    case FormatoCampo.Numeric:
                        retorno = Convert.ToDecimal(valor);
                        break;
                    case FormatoCampo.DateTime:
                        retorno = Convert.ToDateTime(valor);
                        break;
                    case FormatoCampo.Bigint:
                        retorno = Convert.ToInt64(valor);
                        break;
                }
            }
            catch (Exception ex)
            {
                // The service's name is used as both event source and log name when its code is
                // nonzero; otherwise "Logger" is used for both.
                WindowsEventLog.Evento(Logger.service.codigo != 0 ? Logger.service.nome : "Logger", Logger.service.codigo != 0 ? Logger.service.nome : "Logger", ex, EventLogEntryType.Error);

                // On a conversion failure the caller gets the default converted to the requested
                // type; a default that does not convert either comes back as the string.
                retorno = valor != valorPadrao ? retornaValor(new List<Model.GerenciamentoServicoParametro>() { new Model.GerenciamentoServicoParametro() { nomeParametro = nomeParametro, valorParametro = valorPadrao } }, codigoServico, formatoCampo, nomeParametro, descricaoParametro, valorPadrao, visivel) : valorPadrao;
            }


            return retorno;
        }

    }
}
