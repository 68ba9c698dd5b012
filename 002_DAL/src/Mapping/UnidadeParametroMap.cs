using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.unidadeparametro, keyed by grupo, empresa, filial, unidade and tipoDocumento
    /// (the order of key()); the other columns follow the Context conventions.
    /// </summary>
    public class UnidadeParametroMap : EntityTypeConfiguration<UnidadeParametro>, IMapping
    {
        public UnidadeParametroMap()
        {
            HasKey(t => new { t.grupo, t.empresa, t.filial, t.unidade, t.tipoDocumento });
            ToTable("unidadeparametro", "public");
        }
    }
}
