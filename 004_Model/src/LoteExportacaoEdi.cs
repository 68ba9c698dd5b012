/*
 * Holds one record describing a generated file (name, size, date and target directory), who
 * created it and where, and the fields ending in EdiAutomatico. Its key is grupo, empresa and
 * sequencia, and the same three leading parts appear in the keys of LoteExportacaoEdiLog,
 * LoteExportacaoEdiParametro and LoteExportacaoEdiRegistro. With no constructor, every field
 * starts at its default value.
 */
using System;
using System.Text;

namespace Model
{
    public class LoteExportacaoEdi : Model.Base.IModel
    {

        public int grupo { get; set; }
        public int empresa { get; set; }
        /// <summary>
        /// sequencia is Int64, so key() boxes it as a long; calling Equals on key()[2] with a boxed
        /// int returns false even when the numbers match.
        /// </summary>
        public Int64 sequencia { get; set; }
        public DateTime? dtInc { get; set; }
        public DateTime? dtAlt { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int usuarioInclusao { get; set; }
        public string cnpjCpfCodigo { get; set; }
        public int? ediTipo { get; set; }
        public string nomeArquivo { get; set; }
        public Int64 tamanhoArquivo { get; set; }
        public DateTime? dtArquivo { get; set; }
        public string diretorioDestino { get; set; }
        public Int64 ediExportacao { get; set; }
        public int? grupoEdiAutomatico { get; set; }
        public int? empresaEdiAutomatico { get; set; }
        public int? sequenciaEdiAutomatico { get; set; }
        /// <summary>
        /// The sequence fields ending in EdiAutomatico are int?, unlike the Int64 sequencia of this
        /// class.
        /// </summary>
        public int? sequenciaEdiAutomaticoLog { get; set; }
        public int origem { get; set; }
        public string observacao { get; set; }
        public int tipoGeracao { get; set; }
        public string tipoArquivo { get; set; }
        public int situacao { get; set; }
        public string versaoEdiExportacao { get; set; }

        public Object[] key()
        {
            Object[] key = new Object[3];
            key.SetValue(grupo, 0);
            key.SetValue(empresa, 1);
            key.SetValue(sequencia, 2);
            return key;
        }
        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("grupo {0} ", grupo);
            s.AppendFormat("empresa {0} ", empresa);
            s.AppendFormat("sequencia {0} ", sequencia);
            return s.ToString();
        } 
    }
}
