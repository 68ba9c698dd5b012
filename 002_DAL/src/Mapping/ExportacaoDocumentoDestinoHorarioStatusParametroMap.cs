using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.exportacaodocumentodestinohorariostatusparametro; id is an identity column and
    /// the other columns follow the Context conventions.
    /// </summary>
    public class ExportacaoDocumentoDestinoHorarioStatusParametroMap : EntityTypeConfiguration<Model.ExportacaoDocumentoDestinoHorarioStatusParametro>, IMapping
    {
        public ExportacaoDocumentoDestinoHorarioStatusParametroMap()
        {
            HasKey(t => t.id);
            ToTable("exportacaodocumentodestinohorariostatusparametro", "public");
            Property(t => t.id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
        }
    }
}
