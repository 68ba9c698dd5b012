/*
 * Configures Entity Framework to store GerenciadoraDocumentalVeiculo entities in the
 * ixlanor.gerenciadoradocumentalveiculo table, keyed by a database-generated id.
 */
using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model.Ixlanor;

namespace DAL.Mapping.Ixlanor
{
    /// <summary>
    /// Maps the vehicle registration lookup to ixlanor.gerenciadoradocumentalveiculo, parent of the
    /// IPVA and DPVAT rows.
    /// </summary>
    public class GerenciadoraDocumentalVeiculoMap : EntityTypeConfiguration<GerenciadoraDocumentalVeiculo>, IMapping
    {
        public GerenciadoraDocumentalVeiculoMap()
        {
            // Primary Key
            this.HasKey(t => t.Id);

            // Table & Column Mappings
            this.ToTable("gerenciadoradocumentalveiculo", "ixlanor");
            // Identity makes the database assign id on insert, and Entity Framework reads the new
            // value back after SaveChanges, so an id set beforehand is not written.
            this.Property(t => t.Id).HasColumnName("id").IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // Each column marked IsRequired must hold a value, so a null string property fails
            // validation before any insert is sent.
            this.Property(t => t.Placa).HasColumnName("placa").IsRequired();
            this.Property(t => t.CodigoRenavam).HasColumnName("codigorenavam").IsRequired();
            this.Property(t => t.DtBase).HasColumnName("dtbase").IsRequired();
            this.Property(t => t.Metodo).HasColumnName("metodo").IsRequired();
            this.Property(t => t.DtInc).HasColumnName("dtinc").IsRequired();
        }
    }
}
