/*
 * Maps IntegracaoPneu to table integracaopneu in schema public. descricao, ativoinativo and dtinc
 * are required, while tokenintegrador, idintegrador and dtalt may be null.
 */
using Model;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Mapping.Manutencao
{
    public class IntegracaoPneuMap : EntityTypeConfiguration<IntegracaoPneu>, DAL.Mapping.Base.IMapping
    {
        public IntegracaoPneuMap()
        {
            HasKey(t => t.id);
            ToTable("integracaopneu", "public");

            // The database does not generate id, so each new row needs an id chosen by the caller.
            Property(t => t.id).IsRequired().HasColumnName("id").HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            Property(t => t.descricao).IsRequired().HasColumnName("descricao");
            Property(t => t.ativoinativo).IsRequired().HasColumnName("ativoinativo");
            Property(t => t.tokenintegrador).HasColumnName("tokenintegrador");
            Property(t => t.idintegrador).HasColumnName("idintegrador");

            Property(t => t.dtinc).IsRequired().HasColumnName("dtinc");
            Property(t => t.dtalt).HasColumnName("dtalt");
        }
    }
}
