/*
 * Maps IntegracaoPneu_Filial to table integracaopneu_filial in schema public. It requires id,
 * idintegpneucfg, codigoexterno and dtinc and leaves descricao optional.
 */
using Model;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Mapping.Manutencao
{
    public class IntegracaoPneu_FilialMap : EntityTypeConfiguration<IntegracaoPneu_Filial>, DAL.Mapping.Base.IMapping
    {
        public IntegracaoPneu_FilialMap()
        {
            HasKey(t => t.id);
            ToTable("integracaopneu_filial", "public");

            // The caller supplies id, since the database does not generate it.
            Property(t => t.id).IsRequired().HasColumnName("id").HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            Property(t => t.idintegpneucfg).IsRequired().HasColumnName("idintegpneucfg");
            // codigoexterno is required but is not part of the key, so this map alone does not
            // stop two rows from sharing it.
            Property(t => t.codigoexterno).IsRequired().HasColumnName("codigoexterno");
            Property(t => t.descricao).HasColumnName("descricao");

            Property(t => t.dtinc).IsRequired().HasColumnName("dtinc");
        }
    }
}
