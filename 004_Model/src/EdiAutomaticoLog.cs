using System;
using System.Text;
using Model.Enums;

namespace Model
{
    /// <summary>
    /// One scheduled run of an automatic EDI (sequencia_id) and the state of the file it generates.
    /// </summary>
    public class EdiAutomaticoLog : Model.Base.IModel
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int sequencia_id { get; set; }
        public int sequenciaProgramacao { get; set; }
        public DateTime? dtProgramacao { get; set; }
        public SituacaoArquivoEdiAutomatico situacaoArquivo { get; set; }
        public string nomeArquivo { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", grupo);
            s.AppendFormat("Empresa {0}, ", empresa);
            s.AppendFormat("Sequencia_id {0}, ", sequencia_id);
            s.AppendFormat("SequenciaProgramacao {0}, ", sequenciaProgramacao);
            return s.ToString();
        }

        /// <summary>
        /// Key order: grupo, empresa, sequencia_id, sequenciaProgramacao.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[4];
            key.SetValue(grupo, 0);
            key.SetValue(empresa, 1);
            key.SetValue(sequencia_id, 2);
            key.SetValue(sequenciaProgramacao, 3);
            return key;
        }
    }
}
