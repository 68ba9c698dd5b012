using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.pagamentoeletronicofrete, keyed by grupo, empresa and sequencia (the order of
    /// key()); the other columns follow the Context conventions.
    /// </summary>
    public class PagamentoEletronicoFreteMap : EntityTypeConfiguration<PagamentoEletronicoFrete>, IMapping
    {
        public PagamentoEletronicoFreteMap()
        {
            HasKey(t => new { t.grupo, t.empresa, t.sequencia });
            ToTable("pagamentoeletronicofrete", "public");
        }
    }
}
