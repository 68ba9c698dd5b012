/*
 * Tells Entity Framework how the IntegracaoIntechlog_Motorista_Cliente_Fornecedor entity is stored
 * in table integracaointechlog_motorista_cliente_fornecedor of schema manutencao, giving each
 * property an explicit lowercase column name.
 */
using System.Data.Entity.ModelConfiguration;
using Model.Manutencao;
using DAL.Mapping.Base;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Mapping.Manutencao
{
    public class IntegracaoIntechLog_Motorista_Cliente_FornecedorMap : EntityTypeConfiguration<IntegracaoIntechlog_Motorista_Cliente_Fornecedor>, IMapping
	{
		public IntegracaoIntechLog_Motorista_Cliente_FornecedorMap()
		{
			HasKey(t => t.Id);
			ToTable("integracaointechlog_motorista_cliente_fornecedor", "manutencao");
			
            // The database does not generate Id, so code must assign a unique value before saving;
            // two new rows with the same Id fail on insert.
            Property(t => t.Id).HasColumnName("id").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // IsRequired makes Entity Framework validation reject a null here on save; the
            // unmarked columns below accept null.
            Property(t => t.CnpjCpfCodigo).HasColumnName("cnpjcpfcodigo").IsRequired();
            Property(t => t.Vinculo).HasColumnName("vinculo").IsRequired();
            Property(t => t.Acao).HasColumnName("acao").IsRequired();
            Property(t => t.Situacao).HasColumnName("situacao").IsRequired();
            Property(t => t.JsonEnvio).HasColumnName("jsonenvio");
            Property(t => t.JsonRetorno).HasColumnName("jsonretorno");
            Property(t => t.MensagemRetorno).HasColumnName("mensagemretorno");
            Property(t => t.DtInc).HasColumnName("dtinc").IsRequired();
            Property(t => t.DtAlt).HasColumnName("dtalt");
            Property(t => t.QtdTentativaTransmissao).HasColumnName("qtdtentativatransmissao");
		}
	}
}
