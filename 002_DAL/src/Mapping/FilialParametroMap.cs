using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.filialparametro, keyed by grupo, empresa, filial_id and tipoDocumento_id (the
    /// order of key()); the other columns follow the Context conventions.
    /// </summary>
    public class FilialParametroMap : EntityTypeConfiguration<FilialParametro>, IMapping
    {
        public FilialParametroMap()
        {
            HasKey(t => new { t.grupo, t.empresa, t.filial_id, t.tipoDocumento_id });
            ToTable("filialparametro", "public");
            // The branch is not in this context; the document type is, through tipoDocumento_id.
            Ignore(t => t.filial);
            HasRequired(t => t.tipoDocumento).WithMany().HasForeignKey(t => t.tipoDocumento_id);
        }
    }
}
