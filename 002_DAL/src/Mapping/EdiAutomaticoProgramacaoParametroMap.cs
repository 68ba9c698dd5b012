using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.ediautomaticoprogramacaoparametro, keyed by grupo, empresa, sequencia,
    /// sequenciaProgramacao_id and nome (the order of key()).
    /// </summary>
    public class EdiAutomaticoProgramacaoParametroMap : EntityTypeConfiguration<Model.EdiAutomaticoProgramacaoParametro>, IMapping
    {
        public EdiAutomaticoProgramacaoParametroMap()
        {
            HasKey(t => new { t.grupo, t.empresa, t.sequencia, t.sequenciaProgramacao_id, t.nome });
            ToTable("ediautomaticoprogramacaoparametro", "public");
        }
    }
}
