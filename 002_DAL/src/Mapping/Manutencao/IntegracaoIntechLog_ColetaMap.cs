/*
 * Maps the collection log entity to manutencao.integracaointechlog_coleta, with one chained call
 * per column. Situacao, the group, company, branch, unit, differentiator, series and number
 * fields, and dtinc are required. The message, both JSON payloads and dtalt may be saved as null.
 */
using System.Data.Entity.ModelConfiguration;
using Model.Manutencao;

namespace DAL.Mapping.Manutencao
{
    public class IntegracaoIntechLog_ColetaMap : EntityTypeConfiguration<IntegracaoIntechLog_coleta>, DAL.Mapping.Base.IMapping
    {
        public IntegracaoIntechLog_ColetaMap()
        {
            // Primary Key
            this.HasKey(t => t.Id);

            // Table & Column Mappings
            this.ToTable("integracaointechlog_coleta", "manutencao");
            // Id is assigned by the caller, not the database, because of
            // DatabaseGeneratedOption.None.
            this.Property(t => t.Id).HasColumnName("id").HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            this.Property(t => t.Situacao).HasColumnName("situacao").IsRequired();
            // The return message is optional, so a row may be stored before any response text
            // exists.
            this.Property(t => t.MensagemRetorno).HasColumnName("mensagemretorno");
            this.Property(t => t.Grupo).HasColumnName("grupo").IsRequired();
            this.Property(t => t.Empresa).HasColumnName("empresa").IsRequired();
            this.Property(t => t.Filial).HasColumnName("filial").IsRequired();
            this.Property(t => t.Unidade).HasColumnName("unidade").IsRequired();
            this.Property(t => t.DiferenciadorNumero).HasColumnName("diferenciadornumero").IsRequired();
            this.Property(t => t.Serie).HasColumnName("serie").IsRequired();
            this.Property(t => t.Numero).HasColumnName("numero").IsRequired();
            // Neither JSON column has a length limit or a required rule configured here.
            this.Property(t => t.JsonEnvio).HasColumnName("jsonenvio");
            this.Property(t => t.JsonRetorno).HasColumnName("jsonretorno");
            this.Property(t => t.DtInc).HasColumnName("dtinc").IsRequired();
            this.Property(t => t.DtAlt).HasColumnName("dtalt");
        }
    }
}
