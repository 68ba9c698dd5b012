using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.coleta, keyed by the seven fields of key().
    /// </summary>
    public class ColetaMap : EntityTypeConfiguration<Coleta>, IMapping
    {
        public ColetaMap()
        {
            HasKey(t => new { t.Grupo, t.Empresa, t.Filial, t.Unidade, t.DiferenciadorNumero, t.Serie, t.Numero });
            ToTable("coleta", "public");
        }
    }
}
