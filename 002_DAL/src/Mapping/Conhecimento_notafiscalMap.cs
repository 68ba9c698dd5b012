using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.conhecimento_notafiscal, keyed by the waybill key and SequenciaNotaFiscal (the order of
    /// key()); the other columns follow the Context conventions.
    /// </summary>
    public class Conhecimento_notafiscalMap : EntityTypeConfiguration<Model.Conhecimento_notafiscal>, IMapping
    {
        public Conhecimento_notafiscalMap()
        {
            HasKey(t => new { t.Grupo, t.Empresa, t.Filial, t.Unidade, t.DiferenciadorNumero, t.Serie, t.Numero, t.SequenciaNotaFiscal });
            ToTable("conhecimento_notafiscal", "public");
        }
    }
}
