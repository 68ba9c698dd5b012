using Logger.DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Logger.DAL.Repositorio
{
    public class GerenciamentoServicoParametro : Repositorio<global::Logger.Model.GerenciamentoServicoParametro>, IDisposable
    {
        public GerenciamentoServicoParametro() : base() { }

        public GerenciamentoServicoParametro(Base.ITransacao trx) : base(trx) { }

        /// <summary>
        /// Every parameter of the service, as a List.
        /// </summary>
        public IList<global::Logger.Model.GerenciamentoServicoParametro> consultaParametro(int codigoServico)
        {
            return getWhere(x => x.codigoServico == codigoServico).ToList();
        }

        /// <summary>
        /// Sets the value of an existing parameter; an unknown parameter is left alone.
        /// </summary>
        public void atualizaParametro(int codigoServico, string nomeParametro, string valor)
        {
            global::Logger.Model.GerenciamentoServicoParametro parametro = get(codigoServico, nomeParametro);
            if (parametro != null)
            {
                parametro.valorParametro = valor;
                update(parametro);
            }
        }
    }
}
