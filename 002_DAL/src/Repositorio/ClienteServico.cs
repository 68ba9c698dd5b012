using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;

namespace DAL.Repositorio
{
    public class ClienteServico : Repositorio<Model.ClienteServico>, IDisposable
    {
        public ClienteServico() : base() { }

        public ClienteServico(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Stores a new service state; the database gives its id.
        /// </summary>
        public Model.ClienteServico inserir(Model.ClienteServico clienteServico)
        {
            return insert(clienteServico);
        }

        /// <summary>
        /// The active services registered in this installation (manutencao.gerenciamentoservico).
        /// </summary>
        public List<Model.FuncaoSchema.Saida.InformacoesServico> buscaInformacoesServico()
        {
            return executaFuncao<Model.FuncaoSchema.Saida.InformacoesServico>(new FuncaoSchema.Manutencao.InformacoesServico());
        }
    }
}
