using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model.Arquivo;

namespace DAL.Mapping.Arquivo
{
    /// <summary>
    /// Maps arquivo.relatorio (key id and columns by the Context conventions) and its navigation
    /// properties.
    /// </summary>
    public class RelatorioMap : EntityTypeConfiguration<Relatorio>, IMapping
    {
        public RelatorioMap()
        {
            ToTable("relatorio", "arquivo");
            // The export documents are not in this context.
            Ignore(t => t.exportacaoDocumento_idRelatorio);
        }
    }
}
