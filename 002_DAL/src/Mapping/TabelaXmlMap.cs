using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.tabelaxml, keyed by codigo; the other columns follow the Context conventions.
    /// </summary>
    public class TabelaXmlMap : EntityTypeConfiguration<TabelaXml>, IMapping
    {
        public TabelaXmlMap()
        {
            HasKey(t => t.codigo);
            ToTable("tabelaxml", "public");
        }
    }
}
