/*
 * Pairs an id with a list of result strings.
 */
using System.Collections.Generic;

namespace BLL.NorveTor.Entrada
{
    public class ResultadoComandoSQL
    {
        public long id { get; set; }
        public List<string> resultado { get; set; }
    }
}
