using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.loteexportacaoedilog, keyed by Grupo, Empresa, Sequencia and SequenciaLog (the
    /// order of key()); the other columns follow the Context conventions.
    /// </summary>
    public class LoteExportacaoEdiLogMap : EntityTypeConfiguration<LoteExportacaoEdiLog>, IMapping
    {
        public LoteExportacaoEdiLogMap()
        {
            HasKey(t => new { t.Grupo, t.Empresa, t.Sequencia, t.SequenciaLog });
            ToTable("loteexportacaoedilog", "public");
        }
    }
}
