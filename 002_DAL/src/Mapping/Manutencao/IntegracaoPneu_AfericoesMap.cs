/*
 * Maps IntegracaoPneu_Afericoes to table integracaopneu_afericoes in schema public. Only id,
 * idintegpneucfg, identificadorafericao and dtinc are required. Every other column may be null, so
 * a row can be saved with just those four values.
 */
using Model;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Mapping.Manutencao
{
    public class IntegracaoPneu_AfericoesMap : EntityTypeConfiguration<IntegracaoPneu_Afericoes>, DAL.Mapping.Base.IMapping
    {
        public IntegracaoPneu_AfericoesMap()
        {
            HasKey(t => t.id);
            ToTable("integracaopneu_afericoes", "public");

            // Keys are assigned by the caller, not by the database, so each new row must carry its
            // id before SaveChanges.
            Property(t => t.id).IsRequired().HasColumnName("id").HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            Property(t => t.idintegpneucfg).IsRequired().HasColumnName("idintegpneucfg");


            Property(t => t.identificadorafericao).IsRequired().HasColumnName("identificadorafericao");
            Property(t => t.dtafericao).HasColumnName("dtafericao");
            Property(t => t.codigoexternopneu).HasColumnName("codigoexternopneu");
            Property(t => t.numerofogo).HasColumnName("numerofogo");
            Property(t => t.posicaopneu).HasColumnName("posicaopneu");
            Property(t => t.descricaoposicao).HasColumnName("descricaoposicao");
            Property(t => t.codigoexternoveiculo).HasColumnName("codigoexternoveiculo");
            Property(t => t.placa).HasColumnName("placa");
            Property(t => t.codigoexternousuario).HasColumnName("codigoexternousuario");
            Property(t => t.nomeusuario).HasColumnName("nomeusuario");
            Property(t => t.pressaopneu).HasColumnName("pressaopneu");
            Property(t => t.calibragem).HasColumnName("calibragem");
            // sulco01 to sulco04 are four separate columns rather than a collection, so a fifth
            // value needs a new property, a new column and a new line here.
            Property(t => t.sulco01).HasColumnName("sulco01");
            Property(t => t.sulco02).HasColumnName("sulco02");
            Property(t => t.sulco03).HasColumnName("sulco03");
            Property(t => t.sulco04).HasColumnName("sulco04");

            // dtinc is the only date-stamp column in this map. There is no dtalt here, unlike most
            // maps in this folder.
            Property(t => t.dtinc).IsRequired().HasColumnName("dtinc");

        }
    }
}
