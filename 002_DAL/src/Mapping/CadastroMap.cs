using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.cadastro, keyed by codigo.
    /// </summary>
    public class CadastroMap : EntityTypeConfiguration<Cadastro>, IMapping
    {
        public CadastroMap()
        {
            HasKey(t => t.codigo);
            ToTable("cadastro", "public");
        }
    }
}
