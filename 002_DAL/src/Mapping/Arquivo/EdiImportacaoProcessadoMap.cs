/*
 * Configures how Entity Framework stores the EdiImportacaoProcessado entity in the arquivo schema.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping.Arquivo
{
    /// <summary>
    /// Maps arquivo.ediimportacaoprocessado; id is an identity column.
    /// </summary>
    public class EdiImportacaoProcessadoMap : EntityTypeConfiguration<Model.Arquivo.EdiImportacaoProcessado>, IMapping
    {
        public EdiImportacaoProcessadoMap()
        {
            HasKey(t => t.id);
            ToTable("ediimportacaoprocessado", "arquivo");
            // Inserts leave id to the database, and Entity Framework copies the generated value
            // back into the entity after saving.
            Property(t => t.id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
        }
    }
}
