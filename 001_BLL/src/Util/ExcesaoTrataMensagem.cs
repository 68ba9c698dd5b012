using System;
using System.Collections.Generic;

namespace Util
{
    /// <summary>
    /// Turns an exception into the message stored for the user.
    /// </summary>
    public static class ExcesaoTrataMensagem
    {
        /// <summary>
        /// The messages of the exception and of its inner exceptions, outermost first, joined by
        /// " - "; a message repeated by an inner exception is written once.
        /// </summary>
        public static string trataException(Exception ex)
        {
            List<string> mensagens = new List<string>();
            for (Exception atual = ex; atual != null; atual = atual.InnerException)
            {
                if (!string.IsNullOrEmpty(atual.Message) && !mensagens.Contains(atual.Message))
                {
                    mensagens.Add(atual.Message);
                }
            }
            return string.Join(" - ", mensagens);
        }
    }
}
