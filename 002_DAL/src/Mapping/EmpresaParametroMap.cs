using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.empresaparametro, keyed by grupo, empresa and tipoDocumento (the order of key()).
    /// </summary>
    public class EmpresaParametroMap : EntityTypeConfiguration<Model.EmpresaParametro>, IMapping
    {
        public EmpresaParametroMap()
        {
            HasKey(t => new { t.grupo, t.empresa, t.tipoDocumento });
            ToTable("empresaparametro", "public");
        }
    }
}
