using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.xmldocumentoeletronico, keyed by Grupo, Empresa, Filial and sequencia (the order
    /// of key()); the other columns follow the Context conventions.
    /// </summary>
    public class XmlDocumentoEletronicoMap : EntityTypeConfiguration<XmlDocumentoEletronico>, IMapping
    {
        public XmlDocumentoEletronicoMap()
        {
            HasKey(t => new { t.Grupo, t.Empresa, t.Filial, t.sequencia });
            ToTable("xmldocumentoeletronico", "public");
        }
    }
}
