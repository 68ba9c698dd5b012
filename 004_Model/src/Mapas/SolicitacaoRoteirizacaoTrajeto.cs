using System.Collections.Generic;

namespace Model.Mapas
{
    /// <summary>
    /// Delivery points of one route to be put in order.
    /// </summary>
    public class SolicitacaoRoteirizacaoTrajeto
    {
        public List<PontoRoteirizacaoTrajeto> entregas { get; set; }
    }
}
