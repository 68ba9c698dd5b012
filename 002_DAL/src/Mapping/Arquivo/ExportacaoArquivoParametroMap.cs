using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping.Arquivo
{
    /// <summary>
    /// Maps arquivo.exportacaoarquivoparametro; id is an identity column, as in arquivo.exportacaoarquivo, and the other
    /// columns follow the Context conventions.
    /// </summary>
    public class ExportacaoArquivoParametroMap : EntityTypeConfiguration<Model.Arquivo.ExportacaoArquivoParametro>, IMapping
    {
        public ExportacaoArquivoParametroMap()
        {
            HasKey(t => t.id);
            ToTable("exportacaoarquivoparametro", "arquivo");
            Property(t => t.id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
        }
    }
}
