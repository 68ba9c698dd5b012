/*
 * Maps IntegracaoPneu_Configuracao to table integracaopneu_configuracao in schema public. grupo,
 * empresa, idintegracaopneu, tiposervidorintegracao, the three integrarautomaticamente flags and
 * dtinc are required. usuarioacesso, senhaacesso, tokengerado, dtvalidadetokengerado and dtalt may
 * be null.
 */
using Model;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Mapping.Manutencao
{
    public class IntegracaoPneu_ConfiguracaoMap : EntityTypeConfiguration<IntegracaoPneu_Configuracao>, DAL.Mapping.Base.IMapping
    {
        public IntegracaoPneu_ConfiguracaoMap()
        {
            HasKey(t => t.id);
            ToTable("integracaopneu_configuracao", "public");

            // id uses DatabaseGeneratedOption.None, so it must be set before the entity is added.
            Property(t => t.id).IsRequired().HasColumnName("id").HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            Property(t => t.grupo).IsRequired().HasColumnName("grupo");
            Property(t => t.empresa).IsRequired().HasColumnName("empresa");
            // idintegracaopneu is stored as a plain value, and this map configures no relationship
            // to another entity.
            Property(t => t.idintegracaopneu).IsRequired().HasColumnName("idintegracaopneu");
            Property(t => t.tiposervidorintegracao).IsRequired().HasColumnName("tiposervidorintegracao");
            Property(t => t.usuarioacesso).HasColumnName("usuarioacesso");
            Property(t => t.senhaacesso).HasColumnName("senhaacesso");
            Property(t => t.tokengerado).HasColumnName("tokengerado");
            Property(t => t.dtvalidadetokengerado).HasColumnName("dtvalidadetokengerado");
            // For a non-nullable value type, required only restates the default. For a nullable
            // one, it forces a value to be present.
            Property(t => t.integrarautomaticamentefilial).IsRequired().HasColumnName("integrarautomaticamentefilial");
            Property(t => t.integrarautomaticamentepneu).IsRequired().HasColumnName("integrarautomaticamentepneu");
            Property(t => t.integrarautomaticamentemarcamodelopneu).IsRequired().HasColumnName("integrarautomaticamentemarcamodelopneu");

            Property(t => t.dtinc).IsRequired().HasColumnName("dtinc");
            Property(t => t.dtalt).HasColumnName("dtalt");
        }
    }
}
