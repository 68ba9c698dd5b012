using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.loteexportacaoedi, keyed by grupo, empresa and sequencia (the order of key());
    /// the other columns follow the Context conventions.
    /// </summary>
    public class LoteExportacaoEdiMap : EntityTypeConfiguration<LoteExportacaoEdi>, IMapping
    {
        public LoteExportacaoEdiMap()
        {
            HasKey(t => new { t.grupo, t.empresa, t.sequencia });
            ToTable("loteexportacaoedi", "public");
        }
    }
}
