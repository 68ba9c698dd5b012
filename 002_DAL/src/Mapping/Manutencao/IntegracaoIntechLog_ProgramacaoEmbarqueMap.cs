/*
 * Maps the IntegracaoIntechLog_ProgramacaoEmbarque entity to table
 * integracaointechlog_programacaoembarque in schema manutencao. It uses the same jsonenvio,
 * jsonretorno, mensagemretorno, dtinc, dtalt and qtdtentativatransmissao columns as the
 * Motorista_Cliente_Fornecedor log mapping. In place of cnpjcpfcodigo, vinculo and acao it has
 * four required columns: grupo, empresa, diferenciadornumero and numero.
 */
using System.Data.Entity.ModelConfiguration;
using Model.Manutencao;
using DAL.Mapping.Base;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Mapping.Manutencao
{
    public class IntegracaoIntechLog_ProgramacaoEmbarqueMap : EntityTypeConfiguration<IntegracaoIntechLog_ProgramacaoEmbarque>, IMapping
	{
		public IntegracaoIntechLog_ProgramacaoEmbarqueMap()
		{
			HasKey(t => t.Id);
			ToTable("integracaointechlog_programacaoembarque", "manutencao");
			
            // Id is not generated by the database, so the caller supplies it and it must be unique
            // before SaveChanges, or the insert fails.
            Property(t => t.Id).HasColumnName("id").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // These four columns and situacao are required, so a null in any of them fails Entity
            // Framework validation on save.
            Property(t => t.Grupo).HasColumnName("grupo").IsRequired();
            Property(t => t.Empresa).HasColumnName("empresa").IsRequired();
            Property(t => t.DiferenciadorNumero).HasColumnName("diferenciadornumero").IsRequired();
            Property(t => t.Numero).HasColumnName("numero").IsRequired();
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
