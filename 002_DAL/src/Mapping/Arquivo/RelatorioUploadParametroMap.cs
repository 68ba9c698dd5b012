using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model.Arquivo;

namespace DAL.Mapping.Arquivo
{
    /// <summary>
    /// Maps arquivo.relatoriouploadparametro (key id and columns by the Context conventions) and
    /// its navigation properties.
    /// </summary>
    public class RelatorioUploadParametroMap : EntityTypeConfiguration<RelatorioUploadParametro>, IMapping
    {
        public RelatorioUploadParametroMap()
        {
            ToTable("relatoriouploadparametro", "arquivo");
            HasRequired(t => t.idRelatorioUpload).WithMany(r => r.relatorioUploadParametro_idRelatorioUpload).HasForeignKey(t => t.idRelatorioUpload_id);
        }
    }
}
