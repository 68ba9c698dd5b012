using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.tabelaxmlcampo, keyed by codigo; the other columns follow the Context
    /// conventions.
    /// </summary>
    public class TabelaXmlCampoMap : EntityTypeConfiguration<TabelaXmlCampo>, IMapping
    {
        public TabelaXmlCampoMap()
        {
            HasKey(t => t.codigo);
            ToTable("tabelaxmlcampo", "public");
        }
    }
}
