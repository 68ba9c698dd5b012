using DAL.Repositorio.FuncaoSchema;
using System.Collections.Generic;

namespace DAL.Repositorio.Base
{
    /// <summary>
    /// A database function (Funcao) whose rows are read as T.
    /// </summary>
    public interface FuncaoBase<T>
    {
    }

    /// <summary>
    /// What runs a database function: the repositories.
    /// </summary>
    public interface IExecutorFuncao
    {
        List<T> executaFuncao<T>(Funcao funcao);
    }

    /// <summary>
    /// Lets a repository run a FuncaoBase&lt;T&gt; as the Funcao it is.
    /// </summary>
    public static class FuncaoBaseExtensao
    {
        public static List<T> executaFuncao<T>(this IExecutorFuncao repositorio, FuncaoBase<T> funcao)
        {
            return repositorio.executaFuncao<T>((Funcao)funcao);
        }
    }
}
