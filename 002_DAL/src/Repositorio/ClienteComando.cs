using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    public class ClienteComando : Repositorio<Model.ClienteComando>, IDisposable
    {
        public ClienteComando() : base() { }

        public ClienteComando(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Returns null when no command has the key.
        /// </summary>
        public Model.ClienteComando buscar(Model.ClienteComando clienteComando)
        {
            return get(clienteComando.key());
        }

        /// <summary>
        /// The pending commands of a client.
        /// </summary>
        public List<Model.FuncaoSchema.Saida.IntegracaoBuscaComando> buscaComandoCliente(long idCliente)
        {
            return executaFuncao<Model.FuncaoSchema.Saida.IntegracaoBuscaComando>(new FuncaoSchema.IntegracaoBuscaComando(idCliente));
        }

        /// <summary>
        /// Runs a received command as it is. tipoComando 1 is a query: one line per row, the
        /// values joined by ";". Any other type is a statement: one line with the number of rows
        /// it changed.
        /// </summary>
        public List<string> executaComandoCliente(int tipoComando, string comando)
        {
            if (tipoComando == 1)
            {
                return dynamicListFromSql(comando, new Dictionary<string, dynamic>())
                    .Select(linha => string.Join(";", linha.Values.Select(v => Convert.ToString((object)v))))
                    .ToList();
            }
            return new List<string>() { trx.getContext().Database.ExecuteSqlCommand(comando).ToString() };
        }
    }
}
