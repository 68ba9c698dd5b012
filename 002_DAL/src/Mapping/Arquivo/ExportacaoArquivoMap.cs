/*
 * Configures how Entity Framework 6 stores ExportacaoArquivo. It sets id as the key, puts rows in
 * table exportacaoarquivo under schema arquivo, and binds each listed property to an all-lowercase
 * column. Every setting runs in the constructor, so it takes effect once this configuration is
 * added to the model builder, before the model is built. Any public property not listed falls back
 * to EF's convention, which uses the property name itself as the column name.
 */
using System.Data.Entity.ModelConfiguration;

namespace DAL.Mapping.Arquivo
{
	public class ExportacaoArquivoMap : EntityTypeConfiguration<Model.Arquivo.ExportacaoArquivo>, DAL.Mapping.Base.IMapping
	{
		public ExportacaoArquivoMap()
		{
			HasKey(t => t.id);
			ToTable("exportacaoarquivo", "arquivo");			

			// The database fills id on insert, and EF reads the generated value back into the
			// entity after SaveChanges, so an id set by the caller on a new row is not used.
			Property(t => t.id).HasColumnName("id").HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
			Property(t => t.dtinc).HasColumnName("dtinc");
			// Each column uses the lowercased property name, so dtAlt reads column dtalt; renaming
			// the property leaves the column unchanged as long as this string stays the same.
			Property(t => t.dtAlt).HasColumnName("dtalt");
			Property(t => t.usuarioInclusao).HasColumnName("usuarioinclusao");
			Property(t => t.dtEnvio).HasColumnName("dtenvio");
			// tipoInclusao is the only non-key property marked required; for a reference type,
			// SaveChanges fails validation when it is null, and the column is treated as NOT NULL.
			Property(t => t.tipoInclusao).HasColumnName("tipoinclusao").IsRequired();
			Property(t => t.tipoDocumento).HasColumnName("tipodocumento");
			Property(t => t.grupo).HasColumnName("grupo");
			Property(t => t.empresa).HasColumnName("empresa");
			Property(t => t.filial).HasColumnName("filial");
			Property(t => t.unidade).HasColumnName("unidade");
			Property(t => t.serie).HasColumnName("serie");
			Property(t => t.diferenciadorNumero).HasColumnName("diferenciadornumero");
			Property(t => t.numeroSequencia).HasColumnName("numerosequencia");
			Property(t => t.numeroSequenciaItem).HasColumnName("numerosequenciaitem");
			// EF validation enforces the limit of 20: a 21-character string makes SaveChanges
			// throw before any SQL is sent.
			Property(t => t.cnpjCpfCodigo).HasColumnName("cnpjcpfcodigo").HasMaxLength(20);
			Property(t => t.chaveAcesso).HasColumnName("chaveacesso");
			Property(t => t.tipoEnvio).HasColumnName("tipoenvio");
			Property(t => t.situacao).HasColumnName("situacao");
			Property(t => t.descricao).HasColumnName("descricao");
			Property(t => t.emailDestinatario).HasColumnName("emaildestinatario");
			// emailretorno is capped at 80 characters by the same validation; the other text
			// columns here have no length limit in this map.
			Property(t => t.emailRetorno).HasColumnName("emailretorno").HasMaxLength(80);
			Property(t => t.emailAssunto).HasColumnName("emailassunto");
			Property(t => t.emailConteudo).HasColumnName("emailconteudo");
			Property(t => t.emailTipo).HasColumnName("emailtipo");
			Property(t => t.emailCopiaoculta).HasColumnName("emailcopiaoculta");
			Property(t => t.emailCopia).HasColumnName("emailcopia");
			Property(t => t.emailIdMensagem).HasColumnName("emailidmensagem");
			Property(t => t.emailRetornoEnvio).HasColumnName("emailretornoenvio");
			Property(t => t.emailEnviaUrlAnexo).HasColumnName("emailenviaurlanexo");
			Property(t => t.diretorioExportacao).HasColumnName("diretorioexportacao");
			Property(t => t.ftpServidor).HasColumnName("ftpservidor");
			Property(t => t.ftpCaminhoPasta).HasColumnName("ftpcaminhopasta");
			Property(t => t.ftpPorta).HasColumnName("ftpporta");
			Property(t => t.ftpTipoConexao).HasColumnName("ftptipoconexao");
			Property(t => t.ftpUsuario).HasColumnName("ftpusuario");
			Property(t => t.ftpSenha).HasColumnName("ftpsenha");
			Property(t => t.envioArquivoOk).HasColumnName("envioarquivook");
			Property(t => t.numeroTentativaEnvio).HasColumnName("numerotentativaenvio");
			Property(t => t.obrigatorioAnexoEmail).HasColumnName("obrigatorioanexoemail");
			Property(t => t.wsUrlEnvio).HasColumnName("wsurlenvio");
			Property(t => t.wsUsuario).HasColumnName("wsusuario");
			Property(t => t.wsSenha).HasColumnName("wssenha");
			Property(t => t.wsIdArquivoBinarioCertificado).HasColumnName("wsidarquivobinariocertificado");
			Property(t => t.wsSenhaCertificado).HasColumnName("wssenhacertificado");
			Property(t => t.wsCodigoIdentificadorCertificado).HasColumnName("wscodigoidentificadorcertificado");
			Property(t => t.wsResourseEnvio).HasColumnName("wsresourseenvio");
			Property(t => t.wsMetodoEnvio).HasColumnName("wsmetodoenvio");
			Property(t => t.wsTipoConteudo).HasColumnName("wstipoconteudo");
			Property(t => t.wsTipoConteudoRetorno).HasColumnName("wstipoconteudoretorno");
			Property(t => t.idArquivoBinarioRetorno).HasColumnName("idarquivobinarioretorno");
			Property(t => t.bloqueado).HasColumnName("bloqueado");
			Property(t => t.emailfinalidadeenvio).HasColumnName("emailfinalidadeenvio");
			Property(t => t.origem).HasColumnName("origem");
			Property(t => t.dtEmissao).HasColumnName("dtemissao");
            Property(t => t.wsTipoClient).HasColumnName("wstipoclient");
        }
	}
}
