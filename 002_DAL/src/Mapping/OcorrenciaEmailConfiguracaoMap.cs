using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.ocorrenciaemailconfiguracao, keyed by grupo, empresa, ocorrencia and
    /// tipodocumento (the order of key()); the columns follow the Context conventions.
    /// </summary>
    public class OcorrenciaEmailConfiguracaoMap : EntityTypeConfiguration<Model.OcorrenciaEmailConfiguracao>, IMapping
    {
        public OcorrenciaEmailConfiguracaoMap()
        {
            HasKey(t => new { t.grupo, t.empresa, t.ocorrencia_id, t.tipoDocumento });
            ToTable("ocorrenciaemailconfiguracao", "public");
        }
    }
}
