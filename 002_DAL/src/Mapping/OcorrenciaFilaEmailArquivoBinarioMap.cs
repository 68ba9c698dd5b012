using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.ocorrenciafilaemailarquivobinario, keyed by idocorrenciafilaemail and
    /// idarquivobinario (the order of key()).
    /// </summary>
    public class OcorrenciaFilaEmailArquivoBinarioMap : EntityTypeConfiguration<Model.OcorrenciaFilaEmailArquivoBinario>, IMapping
    {
        public OcorrenciaFilaEmailArquivoBinarioMap()
        {
            HasKey(t => new { t.idOcorrenciaFilaEmail, t.idArquivoBinario });
            ToTable("ocorrenciafilaemailarquivobinario", "public");
        }
    }
}
