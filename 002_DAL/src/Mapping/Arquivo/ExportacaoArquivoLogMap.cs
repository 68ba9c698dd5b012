using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping.Arquivo
{
    /// <summary>
    /// Maps arquivo.exportacaoarquivolog; id is an identity column, as in arquivo.exportacaoarquivo, and the other
    /// columns follow the Context conventions.
    /// </summary>
    public class ExportacaoArquivoLogMap : EntityTypeConfiguration<Model.Arquivo.ExportacaoArquivoLog>, IMapping
    {
        public ExportacaoArquivoLogMap()
        {
            HasKey(t => t.id);
            ToTable("exportacaoarquivolog", "arquivo");
            Property(t => t.id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
        }
    }
}
