/*
 * Maps IntegracaoPneu_UrlWebService to table integracaopneu_urlwebservice in the public schema.
 * Its link column is idintegracaopneu, not the idintegpneucfg used by the other IntegracaoPneu
 * tables.
 */
using System.Data.Entity.ModelConfiguration;
using Model;
using DAL.Mapping.Base;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Mapping.Manutencao
{
    public class IntegracaoPneu_UrlWebServiceMap : EntityTypeConfiguration<IntegracaoPneu_UrlWebService>, IMapping
	{
		public IntegracaoPneu_UrlWebServiceMap()
		{
			HasKey(t => t.id);
			ToTable("integracaopneu_urlwebservice", "public");
			
            // id is assigned by the application, never by the database.
            Property(t => t.id).HasColumnName("id").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.idintegracaopneu).HasColumnName("idintegracaopneu").IsRequired();
            // urlproducao, urlhomologacao and dtalt accept null; only id, idintegracaopneu and
            // dtinc are required.
            Property(t => t.urlproducao).HasColumnName("urlproducao");
            Property(t => t.urlhomologacao).HasColumnName("urlhomologacao");
            Property(t => t.dtinc).HasColumnName("dtinc").IsRequired();
            Property(t => t.dtalt).HasColumnName("dtalt");
		}
	}
}
