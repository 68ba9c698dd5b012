using Model.Base;
using System;
using System.Text;

namespace Model.Arquivo
{
    /// <summary>
    /// A stored file (arquivo.arquivobinario), optionally tied to a fiscal document; tipoArquivo_id
    /// tells what it holds (1 conhecimento document, 3 company logo, 7 generated file).
    /// </summary>
    public class ArquivoBinario : IModel
    {
        public long id { get; set; }
        public DateTime dtinc { get; set; }
        public int tipoArquivo_id { get; set; }
        public int? tipoDocumento { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int? diferenciadorNumero { get; set; }
        public int? serie { get; set; }
        public int? numeroSequencia { get; set; }
        public string cnpjCpfCodigoEmissor { get; set; }
        public DateTime? dtEmissao { get; set; }
        public string nomeArquivo { get; set; }
        public string extensao { get; set; }
        public byte[] conteudoArquivo { get; set; }
        public long? tamanho { get; set; }
        public int? altura { get; set; }
        public int? largura { get; set; }
        public int? tipoarmazenamento { get; set; }
        public int? idconfiguracaoarmazenamento { get; set; }
        public string caminhoarmazenamento { get; set; }
        /// <summary>
        /// How the file came in; Imprimir.Merge can order the files by it.
        /// </summary>
        public int? tipoinclusao { get; set; }

        public string keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Id {0}, ", id);

            return s.ToString();
        }

        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(id, 0);
            return key;
        }
    }
}
