using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.conhecimento, keyed by Grupo, Empresa, Filial, Unidade, DiferenciadorNumeroSequencia,
    /// Serie and NumeroSequencia (the order of key()); the other columns follow the Context conventions.
    /// </summary>
    public class ConhecimentoMap : EntityTypeConfiguration<Model.Conhecimento>, IMapping
    {
        public ConhecimentoMap()
        {
            HasKey(t => new { t.Grupo, t.Empresa, t.Filial, t.Unidade, t.DiferenciadorNumeroSequencia, t.Serie, t.NumeroSequencia });
            ToTable("conhecimento", "public");
        }
    }
}
