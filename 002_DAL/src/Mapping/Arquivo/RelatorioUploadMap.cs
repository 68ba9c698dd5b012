using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model.Arquivo;

namespace DAL.Mapping.Arquivo
{
    /// <summary>
    /// Maps arquivo.relatorioupload (key id and columns by the Context conventions) and its
    /// navigation properties.
    /// </summary>
    public class RelatorioUploadMap : EntityTypeConfiguration<RelatorioUpload>, IMapping
    {
        public RelatorioUploadMap()
        {
            ToTable("relatorioupload", "arquivo");
            HasRequired(t => t.idRelatorio).WithMany(r => r.relatorioUpload_idRelatorio).HasForeignKey(t => t.idRelatorio_id);
        }
    }
}
