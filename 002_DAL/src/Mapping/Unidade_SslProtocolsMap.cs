using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.unidade_sslprotocols, keyed by codigo; the other columns follow the Context
    /// conventions.
    /// </summary>
    public class Unidade_SslProtocolsMap : EntityTypeConfiguration<Unidade_SslProtocols>, IMapping
    {
        public Unidade_SslProtocolsMap()
        {
            HasKey(t => t.codigo);
            ToTable("unidade_sslprotocols", "public");
        }
    }
}
