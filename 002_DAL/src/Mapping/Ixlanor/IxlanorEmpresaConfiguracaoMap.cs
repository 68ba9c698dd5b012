using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model.Ixlanor;

namespace DAL.Mapping.Ixlanor
{
    /// <summary>
    /// Maps ixlanor.ixlanorempresaconfiguracao, keyed by empresa_id (column id); the other columns
    /// follow the Context conventions.
    /// </summary>
    public class IxlanorEmpresaConfiguracaoMap : EntityTypeConfiguration<IxlanorEmpresaConfiguracao>, IMapping
    {
        public IxlanorEmpresaConfiguracaoMap()
        {
            HasKey(t => t.empresa_id);
            ToTable("ixlanorempresaconfiguracao", "ixlanor");
            Property(t => t.empresa_id).HasColumnName("id");
        }
    }
}
