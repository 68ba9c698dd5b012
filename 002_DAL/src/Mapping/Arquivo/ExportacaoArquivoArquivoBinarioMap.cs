using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping.Arquivo
{
    /// <summary>
    /// Maps arquivo.exportacaoarquivoarquivobinario; id is an identity column, as in arquivo.exportacaoarquivo, and the other
    /// columns follow the Context conventions.
    /// </summary>
    public class ExportacaoArquivoArquivoBinarioMap : EntityTypeConfiguration<Model.Arquivo.ExportacaoArquivoArquivoBinario>, IMapping
    {
        public ExportacaoArquivoArquivoBinarioMap()
        {
            HasKey(t => t.id);
            ToTable("exportacaoarquivoarquivobinario", "arquivo");
            Property(t => t.id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
        }
    }
}
