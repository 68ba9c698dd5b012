/*
 * Moves SQL commands between the database and the transfer types. buscaComando lists a client's
 * commands, executaComando runs a batch and pairs each result with its command id, and
 * salvaResultadoComando stores one command's result. None of these methods uses a transaction.
 */
namespace BLL
{
    using DrateVio.Helpers;
    using Util;
    using DAL;
    using DAL.Repositorio;
    using System.Linq;
    using System.Collections.Generic;
    using Model.FuncaoSchema.Entrada;
    using Model.FuncaoSchema.Manutencao;
    using System;
    using BLL.NorveTor.Entrada;

    public class ClienteComando
    {

        /// <summary>
        /// Finds the client by usuario and senha, and an unknown client gets an empty list instead
        /// of an error. Which commands are returned is decided by the repository's
        /// buscaComandoCliente.
        /// </summary>
        public List<NorveTor.Entrada.ComandoSQL> buscaComando(NorveTor.Entrada.Cliente cliente)
        {
            DAL.Repositorio.Cliente repositorioCliente = new DAL.Repositorio.Cliente();
            Model.Cliente c = cliente.toCliente();
            c = repositorioCliente.getWhere(x => x.usuario == cliente.usuario && x.senha == cliente.senha).FirstOrDefault();
            if (c == null)
            {
                return new List<NorveTor.Entrada.ComandoSQL>();
            }

            DAL.Repositorio.ClienteComando repositorioClientecomando = new DAL.Repositorio.ClienteComando();
            List<NorveTor.Entrada.ComandoSQL> listaComandoSQL = new List<NorveTor.Entrada.ComandoSQL>();
            foreach (Model.FuncaoSchema.Saida.IntegracaoBuscaComando integracaoBuscaComando in repositorioClientecomando.buscaComandoCliente(c.id))
            {
                NorveTor.Entrada.ComandoSQL comandoSQL = new NorveTor.Entrada.ComandoSQL();
                comandoSQL.id = integracaoBuscaComando.id;
                comandoSQL.tipoComando = integracaoBuscaComando.tipoComando;
                comandoSQL.comando = integracaoBuscaComando.comando;
                listaComandoSQL.Add(comandoSQL);
            }
            return listaComandoSQL;
        }

        /// <summary>
        /// Results keep the input order and carry the same ids as their commands. If something
        /// fails outside a single command, the error is logged and the results gathered so far are
        /// returned.
        /// </summary>
        public List<NorveTor.Entrada.ResultadoComandoSQL> executaComando(List<NorveTor.Entrada.ComandoSQL> comandoSQLList)
        {
            List<NorveTor.Entrada.ResultadoComandoSQL> listaResultadoComandoSQL = new List<ResultadoComandoSQL>();
            try
            {
                DAL.Repositorio.ClienteComando repositorioClientecomando = new DAL.Repositorio.ClienteComando();
                foreach (NorveTor.Entrada.ComandoSQL comandoSQL in comandoSQLList)
                {
                    List<string> resultado;
                    try
                    {
                        resultado = repositorioClientecomando.executaComandoCliente(comandoSQL.tipoComando, comandoSQL.comando);
                    }
                    catch (Exception ex)
                    {
                        // A failed command gives its error as its result; the others still run.
                        Logger.Logger.error(this.ToString(), ex);
                        resultado = new List<string>() { ex.Message };
                    }
                    NorveTor.Entrada.ResultadoComandoSQL resultadoComandoSQL = new ResultadoComandoSQL();
                    resultadoComandoSQL.id = comandoSQL.id;
                    resultadoComandoSQL.resultado = resultado;
                    listaResultadoComandoSQL.Add(resultadoComandoSQL);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return listaResultadoComandoSQL;
        }

        /// <summary>
        /// Loads the command by id, joins the result lines with "~~" and saves them. For example,
        /// ["a", "b"] is stored as "a~~b", and an empty list is stored as an empty string. Returns
        /// "Sucesso", or "Erro" after logging any exception.
        /// </summary>
        public string salvaResultadoComando(long idComando, List<string> resultado)
        {
            try
            {
                DAL.Repositorio.ClienteComando repositorioClientecomando = new DAL.Repositorio.ClienteComando();
                Model.ClienteComando clienteComando = new Model.ClienteComando();
                clienteComando.id = idComando;
                clienteComando = repositorioClientecomando.buscar(clienteComando);
                clienteComando.resultado = string.Join("~~", resultado.ToArray());
                repositorioClientecomando.update(clienteComando);
                return "Sucesso";
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
                return "Erro";
            }
        }
    }
}
