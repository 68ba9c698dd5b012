using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.veiculomotorista, keyed by grupo, empresa, veiculo_id and cnpjCpfCodigo (the
    /// order of key()); the other columns follow the Context conventions.
    /// </summary>
    public class VeiculoMotoristaMap : EntityTypeConfiguration<VeiculoMotorista>, IMapping
    {
        public VeiculoMotoristaMap()
        {
            HasKey(t => new { t.grupo, t.empresa, t.veiculo_id, t.cnpjCpfCodigo });
            ToTable("veiculomotorista", "public");
        }
    }
}
