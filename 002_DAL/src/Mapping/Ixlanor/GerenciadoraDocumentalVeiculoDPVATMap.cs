using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model.Ixlanor;

namespace DAL.Mapping.Ixlanor
{
    /// <summary>
    /// Maps DPVAT dues for a vehicle to ixlanor.gerenciadoradocumentalveiculo_dpvat; this mapping
    /// is internal, unlike its sibling mappings.
    /// </summary>
    internal class GerenciadoraDocumentalVeiculoDpvatMap : EntityTypeConfiguration<GerenciadoraDocumentalVeiculoDpvat>, IMapping
    {
        public GerenciadoraDocumentalVeiculoDpvatMap()
        {
            // Primary Key
            HasKey(t => t.Id);

            // Table & Column Mappings
            ToTable("gerenciadoradocumentalveiculo_dpvat", "ixlanor");
            // Identity key: PostgreSQL assigns the id on insert and Entity Framework reads it
            // back, so callers leave it unset.
            Property(t => t.Id).HasColumnName("id").IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property(t => t.IdGerenciadoraDocumentalVeiculo).HasColumnName("idgerenciadoradocumentalveiculo").IsRequired();
            Property(t => t.DtBase).HasColumnName("dtbase").IsRequired();
            // Value and due date are nullable so a row can record a query with no amount returned.
            Property(t => t.Valor).HasColumnName("valor");
            Property(t => t.DtVencimento).HasColumnName("dtvencimento");
            Property(t => t.DtInc).HasColumnName("dtinc").IsRequired();
        }
    }
}
