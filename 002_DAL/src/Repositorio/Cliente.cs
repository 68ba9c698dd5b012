/*
 * Gives client rows through the base repository and service log rows through a database function.
 * The caller passes back the last id it read, so each call fetches only the later entries.
 */
using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    public class Cliente : Repositorio<Model.Cliente>, IDisposable
    {
        public Cliente() : base() { }

        public Cliente(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Service log entries after the one numbered ultimoIdBuscado, oldest first.
        /// </summary>
        public IList<Model.FuncaoSchema.Saida.InformacoesServicoLog> buscaLog(long ultimoIdBuscado)
        {
            return executaFuncao<Model.FuncaoSchema.Saida.InformacoesServicoLog>(new FuncaoSchema.Manutencao.InformacoesServicoLog(ultimoIdBuscado));
        }
    }
}
