using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.prenotafiscalsimplesitem, keyed by idNota_id and sequenciaItem (the order of key()).
    /// </summary>
    public class PreNotaFiscalSimplesItemMap : EntityTypeConfiguration<Model.PreNotaFiscalSimplesItem>, IMapping
    {
        public PreNotaFiscalSimplesItemMap()
        {
            HasKey(t => new { t.idNota_id, t.sequenciaItem });
            ToTable("prenotafiscalsimplesitem", "public");
        }
    }
}
