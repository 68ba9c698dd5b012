using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.conhecimento, keyed by the seven fields of key(); the other columns follow the
    /// Context conventions.
    /// </summary>
    public class ConhecimentoMap : EntityTypeConfiguration<Conhecimento>, IMapping
    {
        public ConhecimentoMap()
        {
            HasKey(t => new { t.Grupo, t.Empresa, t.Filial, t.Unidade, t.DiferenciadorNumeroSequencia, t.Serie, t.NumeroSequencia });
            ToTable("conhecimento", "public");
        }
    }
}
