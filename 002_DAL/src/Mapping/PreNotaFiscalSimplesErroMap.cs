/*
 * Configures Entity Framework to store PreNotaFiscalSimplesErro rows in
 * public.prenotafiscalsimpleserro, keyed by id alone.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.prenotafiscalsimpleserro; id is an identity column.
    /// </summary>
    public class PreNotaFiscalSimplesErroMap : EntityTypeConfiguration<Model.PreNotaFiscalSimplesErro>, IMapping
    {
        public PreNotaFiscalSimplesErroMap()
        {
            HasKey(t => t.id);
            ToTable("prenotafiscalsimpleserro", "public");
            // Any id set before insert is ignored: the database generates it, and Entity Framework
            // writes the generated value to the entity after SaveChanges.
            Property(t => t.id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
        }
    }
}
