using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.cadastrovinculoparametrotipodocumento, keyed by grupo, empresa, cnpjCpfCodigo, tipoCodigo
    /// and tipoDocumento (the order of key()).
    /// </summary>
    public class CadastroVinculoParametroTipoDocumentoMap : EntityTypeConfiguration<Model.CadastroVinculoParametroTipoDocumento>, IMapping
    {
        public CadastroVinculoParametroTipoDocumentoMap()
        {
            HasKey(t => new { t.grupo, t.empresa, t.cnpjCpfCodigo, t.tipoCodigo, t.tipoDocumento });
            ToTable("cadastrovinculoparametrotipodocumento", "public");
        }
    }
}
