/*
 * Describes one part of a prepared delivery: the document it stands for, the kind of document to
 * produce with its parameter text, and the ids of the PDF, XML, text and report files that make it
 * up. idPreExportacaoArquivo is a required long that ties each part to a PreExportacaoArquivo; an
 * unset value reads 0. The binary file and report ids are nullable, so any of them may be missing.
 * id is the single key for IModel.
 */
using Model.Base;
using Model.Enums;
using System;
using System.Text;

namespace Model.Arquivo
{
    public class PreExportacaoArquivoComposicao : IModel
    {
        public PreExportacaoArquivoComposicao()
        { }

        public Nullable<int> unidade { get; set; }
        /// <summary>
        /// Non-nullable enum, so a new part starts at numeric value 0, as situacao does.
        /// </summary>
        public TipoDocumentoGerarPreDocumento tipoDocumentoGerar { get; set; }
        public string parametro { get; set; }
        public SituacaoPreDocumento situacao { get; set; }
        public Nullable<int> numeroSequencia { get; set; }
        public Nullable<int> serie { get; set; }
        public Nullable<DateTime> dtEmissao { get; set; }
        public Nullable<int> diferenciadorNumero { get; set; }
        public Nullable<DateTime> dtAlt { get; set; }
        /// <summary>
        /// Nullable, unlike dtinc, so it can stay empty while the part already has an inclusion
        /// date.
        /// </summary>
        public Nullable<DateTime> dtGeracaoDocumento { get; set; }
        public Nullable<int> tipoDocumento { get; set; }
        public Nullable<int> grupo { get; set; }
        public DateTime dtinc { get; set; }
        public Nullable<int> empresa { get; set; }
        public Nullable<int> filial { get; set; }
        public string cnpjCpfCodigo { get; set; }
        public string chaveAcesso { get; set; }
        public string observacao { get; set; }
        public long idPreExportacaoArquivo { get; set; }
        public Nullable<long> idArquivoBinarioPdf { get; set; }
        public Nullable<long> idArquivoBinarioXml { get; set; }
        public Nullable<long> idArquivoBinarioText { get; set; }
        public Nullable<long> idRelatorio { get; set; }
        public Nullable<long> idRelatorioUpload { get; set; }
        public long id { get; set; }
        public int emissaoEletronica { get; set; }
        public int finalidadeXML { get; set; }
        /// <summary>
        /// File names sit alongside the ids above, one each for the PDF, XML and text files.
        /// </summary>
        public string nomeArquivoPDF { get; set; }
        public string nomeArquivoXML { get; set; }
        public string nomeArquivoText { get; set; }
        public int agruparPdf { get; set; }

        public string keyToString()
        {
            StringBuilder retorno = new StringBuilder();
            retorno.AppendFormat("id {0} ", this.id);
            return retorno.ToString();
        }

        public object[] key()
        {
            object[] retorno = new object[1];
            retorno.SetValue(this.id, 0);
            return retorno;
        }
    }
}
