/*
 * Configures how Entity Framework stores the EdiImportacaoProcessadoDocumento entity in the
 * arquivo schema.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping.Arquivo
{
    /// <summary>
    /// Maps arquivo.ediimportacaoprocessadodocumento; id is an identity column.
    /// </summary>
    public class EdiImportacaoProcessadoDocumentoMap : EntityTypeConfiguration<Model.Arquivo.EdiImportacaoProcessadoDocumento>, IMapping
    {
        public EdiImportacaoProcessadoDocumentoMap()
        {
            HasKey(t => t.id);
            ToTable("ediimportacaoprocessadodocumento", "arquivo");
            // With Identity, inserts leave id to the database, and Entity Framework reads the
            // generated value back into the entity after saving.
            Property(t => t.id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
        }
    }
}
