using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping.Arquivo
{
    /// <summary>
    /// Maps arquivo.ediimportacaohorario, keyed by id; each schedule belongs to one import
    /// (idEdiImportacao_id, navigated as ediImportacao_idEdiImportacao).
    /// </summary>
    public class EdiImportacaoHorarioMap : EntityTypeConfiguration<Model.Arquivo.EdiImportacaoHorario>, IMapping
    {
        public EdiImportacaoHorarioMap()
        {
            HasKey(t => t.id);
            ToTable("ediimportacaohorario", "arquivo");
            HasRequired(t => t.ediImportacao_idEdiImportacao)
                .WithMany()
                .HasForeignKey(t => t.idEdiImportacao_id);
        }
    }
}
