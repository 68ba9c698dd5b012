/*
 * Maps LoteExportacaoEdiRegistro onto table public.loteexportacaoedi_registro for Entity
 * Framework, pairing each property with a lowercase column name. The key is composite and its
 * values are supplied by the application. This map configures no relationship, so the grupo,
 * empresa and sequencia columns are plain key values here rather than a configured foreign key.
 * The remaining properties are mapped one to one, with no type, length or nullability settings, so
 * those come from the model's property types and Entity Framework conventions.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping 
{
    public class LoteExportacaoEdiRegistroMap : EntityTypeConfiguration<LoteExportacaoEdiRegistro>, IMapping
    {
        public LoteExportacaoEdiRegistroMap()
        {
            // The property order here sets the key order. A row is unique per grupo, empresa,
            // sequencia and sequenciaregistro, so two rows in the same sequencia need different
            // SequenciaRegistro values.
            HasKey(t => new
            {
                t.Grupo,
                t.Empresa,
                t.Sequencia,
                t.SequenciaRegistro
            });

            ToTable("loteexportacaoedi_registro", "public");
            // DatabaseGeneratedOption.None on all four key parts means Entity Framework sends
            // whatever value the object holds. An unset SequenciaRegistro is saved as its default
            // value, and a second such row collides on the key.
            Property(t => t.Grupo).HasColumnName("grupo").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.Empresa).HasColumnName("empresa").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.Sequencia).HasColumnName("sequencia").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.SequenciaRegistro).HasColumnName("sequenciaregistro").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // Each column name is given explicitly because Entity Framework's convention would use
            // the property name unchanged, for example TipoDocumento rather than tipodocumento. A
            // new property left out of this list would get that mixed-case name.
            Property(t => t.TipoDocumento).HasColumnName("tipodocumento");
            Property(t => t.GrupoDocumento).HasColumnName("grupodocumento");
            Property(t => t.EmpresaDocumento).HasColumnName("empresadocumento");
            Property(t => t.FilialDocumento).HasColumnName("filialdocumento");
            Property(t => t.UnidadeDocumento).HasColumnName("unidadedocumento");
            Property(t => t.CnpjCpfCodigoEmissorDocumento).HasColumnName("cnpjcpfcodigoemissordocumento");
            Property(t => t.DtEmissaoDocumento).HasColumnName("dtemissaodocumento");
            Property(t => t.DiferenciadorNumeroDocumento).HasColumnName("diferenciadornumerodocumento");
            Property(t => t.SerieDocumento).HasColumnName("seriedocumento");
            Property(t => t.NumeroSequenciaDocumento).HasColumnName("numerosequenciadocumento");
            // The suffix 1 set repeats the ten document fields of the unsuffixed set, column for
            // column, and sets 2 and 3 below follow the same pattern. Keeping each property's
            // suffix equal to its column's suffix is what keeps the sets apart.
            Property(t => t.TipoDocumento1).HasColumnName("tipodocumento1");
            Property(t => t.GrupoDocumento1).HasColumnName("grupodocumento1");
            Property(t => t.EmpresaDocumento1).HasColumnName("empresadocumento1");
            Property(t => t.FilialDocumento1).HasColumnName("filialdocumento1");
            Property(t => t.UnidadeDocumento1).HasColumnName("unidadedocumento1");
            Property(t => t.CnpjCpfCodigoEmissorDocumento1).HasColumnName("cnpjcpfcodigoemissordocumento1");
            Property(t => t.DtEmissaoDocumento1).HasColumnName("dtemissaodocumento1");
            Property(t => t.DiferenciadorNumeroDocumento1).HasColumnName("diferenciadornumerodocumento1");
            Property(t => t.SerieDocumento1).HasColumnName("seriedocumento1");
            Property(t => t.NumeroSequenciaDocumento1).HasColumnName("numerosequenciadocumento1");
            // Observacao sits between sets 1 and 2 but is a single column. The position of a call
            // in this list has no effect on the mapping.
            Property(t => t.Observacao).HasColumnName("observacao");
            Property(t => t.TipoDocumento2).HasColumnName("tipodocumento2");
            Property(t => t.GrupoDocumento2).HasColumnName("grupodocumento2");
            Property(t => t.EmpresaDocumento2).HasColumnName("empresadocumento2");
            Property(t => t.FilialDocumento2).HasColumnName("filialdocumento2");
            Property(t => t.UnidadeDocumento2).HasColumnName("unidadedocumento2");
            Property(t => t.CnpjCpfCodigoEmissorDocumento2).HasColumnName("cnpjcpfcodigoemissordocumento2");
            Property(t => t.DtEmissaoDocumento2).HasColumnName("dtemissaodocumento2");
            Property(t => t.DiferenciadorNumeroDocumento2).HasColumnName("diferenciadornumerodocumento2");
            Property(t => t.SerieDocumento2).HasColumnName("seriedocumento2");
            Property(t => t.NumeroSequenciaDocumento2).HasColumnName("numerosequenciadocumento2");
            Property(t => t.TipoDocumento3).HasColumnName("tipodocumento3");
            Property(t => t.GrupoDocumento3).HasColumnName("grupodocumento3");
            Property(t => t.EmpresaDocumento3).HasColumnName("empresadocumento3");
            Property(t => t.FilialDocumento3).HasColumnName("filialdocumento3");
            Property(t => t.UnidadeDocumento3).HasColumnName("unidadedocumento3");
            Property(t => t.CnpjCpfCodigoEmissorDocumento3).HasColumnName("cnpjcpfcodigoemissordocumento3");
            Property(t => t.DtEmissaoDocumento3).HasColumnName("dtemissaodocumento3");
            Property(t => t.DiferenciadorNumeroDocumento3).HasColumnName("diferenciadornumerodocumento3");
            Property(t => t.SerieDocumento3).HasColumnName("seriedocumento3");
            Property(t => t.NumeroSequenciaDocumento3).HasColumnName("numerosequenciadocumento3");
            Property(t => t.CodigoProdutoDocumento).HasColumnName("codigoprodutodocumento");
            Property(t => t.ValorReferencia).HasColumnName("valorreferencia");
            Property(t => t.FileLogic).HasColumnName("filelogic");
            Property(t => t.AconInvoiceNumber).HasColumnName("aconinvoicenumber");
            Property(t => t.AconDebtorOrCreditorCode).HasColumnName("acondebtororcreditorcode");
            Property(t => t.CancelamentoEnviado).HasColumnName("cancelamentoenviado");
            Property(t => t.EdiExportacao).HasColumnName("ediexportacao");
            Property(t => t.BancoDocumento).HasColumnName("bancodocumento");
            Property(t => t.AgenciaDocumento).HasColumnName("agenciadocumento");
            Property(t => t.ContaDocumento).HasColumnName("contadocumento");
            // Each of these names repeats Item once more than the one before, and the column name
            // repeats it the same number of times, so counting the repeats matches property to
            // column.
            Property(t => t.NumeroSequenciaItem).HasColumnName("numerosequenciaitem");
            Property(t => t.NumeroSequenciaItemItem).HasColumnName("numerosequenciaitemitem");
            Property(t => t.NumeroSequenciaItemItemItem).HasColumnName("numerosequenciaitemitemitem");
            Property(t => t.NumeroSequenciaItemItemItemItem).HasColumnName("numerosequenciaitemitemitemitem");
            Property(t => t.SituacaoEnvio).HasColumnName("situacaoenvio");
            Property(t => t.CnpjCpfCodigoPagador).HasColumnName("cnpjcpfcodigopagador");
            Property(t => t.FileLogic2).HasColumnName("filelogic2");
            Property(t => t.ReferenciaBancaria).HasColumnName("referenciabancaria");
            // These four columns mirror the key column names with a Cancelamento suffix, but no
            // relationship is configured from them. Entity Framework treats them as plain values
            // and loads no linked row.
            Property(t => t.GrupoCancelamento).HasColumnName("grupocancelamento");
            Property(t => t.EmpresaCancelamento).HasColumnName("empresacancelamento");
            Property(t => t.SequenciaCancelamento).HasColumnName("sequenciacancelamento");
            Property(t => t.SequenciaRegistroCancelamento).HasColumnName("sequenciaregistrocancelamento");
            // Valor and DtVencimento appear unsuffixed, then as sets 2, 3 and 1 in that order.
            // Only the suffix ties a property to its column, so the out-of-order listing changes
            // nothing.
            Property(t => t.Valor).HasColumnName("valor");
            Property(t => t.DtVencimento).HasColumnName("dtvencimento");
            Property(t => t.Valor2).HasColumnName("valor2");
            Property(t => t.DtVencimento2).HasColumnName("dtvencimento2");
            Property(t => t.CnpjCpfCodigoPagador2).HasColumnName("cnpjcpfcodigopagador2");
            Property(t => t.Valor3).HasColumnName("valor3");
            Property(t => t.DtVencimento3).HasColumnName("dtvencimento3");
            Property(t => t.CnpjCpfCodigoPagador3).HasColumnName("cnpjcpfcodigopagador3");
            Property(t => t.Valor1).HasColumnName("valor1");
            Property(t => t.DtVencimento1).HasColumnName("dtvencimento1");
            Property(t => t.CnpjCpfCodigoPagador1).HasColumnName("cnpjcpfcodigopagador1");
            // IdTipoIntegracao is mapped as a plain column with no key or relationship setting.
            Property(t => t.IdTipoIntegracao).HasColumnName("idtipointegracao");
        }
    }
}
