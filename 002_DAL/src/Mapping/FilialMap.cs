using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.filial, keyed by grupo, empresa and codigo; the other columns follow the Context
    /// conventions.
    /// </summary>
    public class FilialMap : EntityTypeConfiguration<Filial>, IMapping
    {
        public FilialMap()
        {
            HasKey(t => new { t.grupo, t.empresa_id, t.codigo });
            ToTable("filial", "public");
            // The company, units and parameters are read through their own repositories.
            Ignore(t => t.empresa);
            Ignore(t => t.unidade_filial);
            Ignore(t => t.filialParametro_filial);
        }
    }
}
