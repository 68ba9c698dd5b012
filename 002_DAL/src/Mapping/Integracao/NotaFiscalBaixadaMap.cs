using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model.Integracao;

namespace DAL.Mapping.Integracao
{
    /// <summary>
    /// Maps integracao.notafiscalbaixada, keyed by chaveAcesso; the other columns follow the
    /// Context conventions.
    /// </summary>
    public class NotaFiscalBaixadaMap : EntityTypeConfiguration<NotaFiscalBaixada>, IMapping
    {
        public NotaFiscalBaixadaMap()
        {
            HasKey(t => t.chaveAcesso);
            ToTable("notafiscalbaixada", "integracao");
        }
    }
}
