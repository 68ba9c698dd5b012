/*
 * Configures Entity Framework to map Rastreadora_Configuracao entities onto
 * public.rastreadora_configuracao, one property per column with the column name spelled out, so
 * every property listed here must have a column of exactly that name. The key id is not generated
 * by the database. Only the columns marked IsRequired are forced non-null, and the rest take their
 * nullability from the property types.
 */
using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping.Manutencao
{
    public class Rastreadora_ConfiguracaoMap : EntityTypeConfiguration<Rastreadora_Configuracao>, IMapping
    {
        public Rastreadora_ConfiguracaoMap()
        {
            // Primary Key
            this.HasKey(t => t.id);

            // Table & Column Mappings
            this.ToTable("rastreadora_configuracao", "public");
            // With DatabaseGeneratedOption.None the caller must set id before adding the entity,
            // since it is sent as given; leaving the default 0 on two new rows gives them the same
            // key, which the primary key cannot accept.
            this.Property(t => t.id).HasColumnName("id").IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            this.Property(t => t.idrastreadora).HasColumnName("idrastreadora").IsRequired();
            this.Property(t => t.grupo).HasColumnName("grupo").IsRequired();
            this.Property(t => t.empresa).HasColumnName("empresa").IsRequired();
            this.Property(t => t.tiposervidorintegracao).HasColumnName("tiposervidorintegracao").IsRequired();
            // nomebancodados, hostbancodados, portabancodados, usuario, senha and novasenha are
            // mapped without IsRequired, so Entity Framework lets them stay null when the property
            // types allow it.
            this.Property(t => t.nomebancodados).HasColumnName("nomebancodados");
            this.Property(t => t.hostbancodados).HasColumnName("hostbancodados");
            this.Property(t => t.portabancodados).HasColumnName("portabancodados");
            this.Property(t => t.usuario).HasColumnName("usuario");
            this.Property(t => t.senha).HasColumnName("senha");
            this.Property(t => t.novasenha).HasColumnName("novasenha");
            this.Property(t => t.ativoexecucaoservico).HasColumnName("ativoexecucaoservico").IsRequired();
            this.Property(t => t.intervaloexecucao).HasColumnName("intervaloexecucao");
            this.Property(t => t.filapositronposicao).HasColumnName("filapositronposicao");
            this.Property(t => t.filapositronmensagem).HasColumnName("filapositronmensagem");
            this.Property(t => t.macroapigeocodebuscarlocalizacao).HasColumnName("macroapigeocodebuscarlocalizacao").IsRequired();
            // tipointervaloexecucao and tipointervaloexecucaotelemetria are required, but their
            // interval columns intervaloexecucao and intervaloexecucaotelemetria are not, so a row
            // can store a type with no interval value.
            this.Property(t => t.tipointervaloexecucao).HasColumnName("tipointervaloexecucao").IsRequired();
            this.Property(t => t.ambienteemissao).HasColumnName("ambienteemissao").IsRequired();
            this.Property(t => t.separadorretornomensagemrastreadora).HasColumnName("separadorretornomensagemrastreadora");
            this.Property(t => t.integrareventosrastreadora).HasColumnName("integrareventosrastreadora").IsRequired();
            this.Property(t => t.integraronixspy).HasColumnName("integraronixspy").IsRequired();
            // idultimoregistrospy, idultimoregistrotelemetria, idultimoregistroposicao and
            // idultimoregistromensagem have no IsRequired, so each can stay null when its property
            // type is nullable.
            this.Property(t => t.idultimoregistrospy).HasColumnName("idultimoregistrospy");
            this.Property(t => t.integrartelemetria).HasColumnName("integrartelemetria").IsRequired();
            this.Property(t => t.idultimoregistrotelemetria).HasColumnName("idultimoregistrotelemetria");
            this.Property(t => t.tipointervaloexecucaotelemetria).HasColumnName("tipointervaloexecucaotelemetria").IsRequired();
            this.Property(t => t.intervaloexecucaotelemetria).HasColumnName("intervaloexecucaotelemetria");
            this.Property(t => t.integrarstatusentrega).HasColumnName("integrarstatusentrega").IsRequired();
            this.Property(t => t.token).HasColumnName("token");
            this.Property(t => t.idultimoregistroposicao).HasColumnName("idultimoregistroposicao");
            this.Property(t => t.idultimoregistromensagem).HasColumnName("idultimoregistromensagem");
            this.Property(t => t.dttokenexpira).HasColumnName("dttokenexpira");
            this.Property(t => t.importarodometro).HasColumnName("importarodometro").IsRequired();
        }
    }
}
