/*
 * Configures Entity Framework to store XmlSimConsulta in ixlanor.xmlsimconsulta, keyed by id
 * alone.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model.Ixlanor;

namespace DAL.Mapping.Ixlanor
{
    /// <summary>
    /// Maps ixlanor.xmlsimconsulta; id is an identity column.
    /// </summary>
    public class XmlSimConsultaMap : EntityTypeConfiguration<XmlSimConsulta>, IMapping
    {
        public XmlSimConsultaMap()
        {
            HasKey(t => t.id);
            ToTable("xmlsimconsulta", "ixlanor");
            // With Identity the database assigns id on insert, so Entity Framework leaves it out
            // of the INSERT and reads the generated value back.
            Property(t => t.id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
        }
    }
}
