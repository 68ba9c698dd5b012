using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.veiculo, keyed by placa; the other columns follow the Context conventions.
    /// </summary>
    public class VeiculoMap : EntityTypeConfiguration<Veiculo>, IMapping
    {
        public VeiculoMap()
        {
            HasKey(t => t.placa);
            ToTable("veiculo", "public");
        }
    }
}
