/*
 * Wraps an Entity Framework update failure so its message shows the innermost cause and the
 * entities that were being saved.
 */
using System;
using System.Data.Entity.Infrastructure;
using System.Linq;

namespace DAL.Base
{
    /// <summary>
    /// A DbUpdateException whose Message names the entities that failed and the innermost cause.
    /// </summary>
    public class FormattedDbUpdateException : Exception
    {
        public FormattedDbUpdateException(DbUpdateException innerException)
            : base(mensagem(innerException), innerException)
        {
        }

        private static string mensagem(DbUpdateException e)
        {
            Exception causa = e;
            // Follows the InnerException chain to its end; with no inner exception, the update
            // exception's own message is used.
            while (causa.InnerException != null)
            {
                causa = causa.InnerException;
            }
            string entidades = string.Join(", ", e.Entries.Select(x => x.Entity.GetType().Name + " (" + x.State + ")"));
            // Example: cause "duplicate key" with one added Cliente gives "duplicate key - Cliente
            // (Added)"; with no entries, the suffix is left out.
            return causa.Message + (entidades.Length > 0 ? " - " + entidades : "");
        }
    }
}
