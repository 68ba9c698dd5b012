using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.empresaconfiguracao, keyed by grupo and empresa_id (the order of key()).
    /// </summary>
    public class EmpresaConfiguracaoMap : EntityTypeConfiguration<Model.EmpresaConfiguracao>, IMapping
    {
        public EmpresaConfiguracaoMap()
        {
            HasKey(t => new { t.grupo, t.empresa_id });
            ToTable("empresaconfiguracao", "public");
        }
    }
}
