/*
 * Maps IntegracaoPneu_MarcaPneu to table integracaopneu_marcapneu in schema public. It has the
 * same layout as IntegracaoPneu_FilialMap: id, idintegpneucfg, codigoexterno and dtinc are
 * required, and descricao is optional.
 */
using Model;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Mapping.Manutencao
{
    public class IntegracaoPneu_MarcaPneuMap : EntityTypeConfiguration<IntegracaoPneu_MarcaPneu>, DAL.Mapping.Base.IMapping
    {
        public IntegracaoPneu_MarcaPneuMap()
        {
            HasKey(t => t.id);
            ToTable("integracaopneu_marcapneu", "public");

            // The key is not generated by the database, so each new row needs its id set
            // beforehand.
            Property(t => t.id).IsRequired().HasColumnName("id").HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            Property(t => t.idintegpneucfg).IsRequired().HasColumnName("idintegpneucfg");
            Property(t => t.codigoexterno).IsRequired().HasColumnName("codigoexterno");
            Property(t => t.descricao).HasColumnName("descricao");

            Property(t => t.dtinc).IsRequired().HasColumnName("dtinc");
        }
    }
}
