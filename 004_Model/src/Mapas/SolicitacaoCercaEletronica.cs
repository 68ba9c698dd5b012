using System.Collections.Generic;

namespace Model.Mapas
{
    /// <summary>
    /// Points of one fence route: the first is the start, the last the end.
    /// </summary>
    public class SolicitacaoCercaEletronica
    {
        public List<PontoCercaEletronica> pontosCerca { get; set; }
    }
}
