using DAL.Repositorio.Base;
using System;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Files attached to rows of other tables (public.arquivodigital).
    /// </summary>
    public class ArquivoDigital : Repositorio<Model.ArquivoDigital>, IDisposable
    {
        public ArquivoDigital() : base() { }

        public ArquivoDigital(ITransacao trx) : base(trx) { }

        /// <summary>
        /// The database numbers sequencia.
        /// </summary>
        public Model.ArquivoDigital inserir(Model.ArquivoDigital arquivoDigital)
        {
            return insert(arquivoDigital);
        }

        public void deletar(Model.ArquivoDigital arquivoDigital)
        {
            delete(arquivoDigital);
        }

        /// <summary>
        /// Name and content of the file, wherever its content is kept; null when sequencia is unknown.
        /// </summary>
        public Model.FuncaoSchema.Saida.ArquivoDigitalRetornar ArquivoDigitalRetornar(int pSequencia)
        {
            return executaFuncao<Model.FuncaoSchema.Saida.ArquivoDigitalRetornar>(new FuncaoSchema.ArquivoDigitalRetornar(pSequencia)).FirstOrDefault();
        }
    }
}
