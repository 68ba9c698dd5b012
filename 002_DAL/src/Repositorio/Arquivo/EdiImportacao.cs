using DAL.Repositorio.Base;
using DAL.Repositorio.FuncaoSchema;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio.Arquivo
{
    /// <summary>
    /// Scheduled EDI imports (arquivo.ediimportacao).
    /// </summary>
    public class EdiImportacao : Repositorio<Model.Arquivo.EdiImportacao>, IDisposable
    {
        public EdiImportacao() : base() { }

        public EdiImportacao(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Runs the database function nome (schema.function) with the parameter values in their order
        /// and returns the text of each row it gives (a function of one text column).
        /// </summary>
        public List<string> executaFuncaoGenerica(string nome, List<Model.ParametroFuncao> parametro)
        {
            Funcao funcao = new Funcao();
            funcao.nome = nome;
            funcao.parametros = parametro.Select(p => p.valor).ToArray();
            return executaFuncao<string>(funcao);
        }
    }
}
