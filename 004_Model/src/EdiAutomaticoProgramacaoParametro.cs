/*
 * Stores one named value of a scheduled run of an automatic EDI. The key has five parts, and the
 * parameter name is the last part, so each run can hold many parameters but each name only once.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Named parameter of one scheduled run (sequenciaProgramacao_id) of an automatic EDI.
    /// </summary>
    public class EdiAutomaticoProgramacaoParametro : Model.Base.IModel
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int sequencia { get; set; }
        public int sequenciaProgramacao_id { get; set; }
        public string nome { get; set; }
        public string valor { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", grupo);
            s.AppendFormat("Empresa {0}, ", empresa);
            s.AppendFormat("Sequencia {0}, ", sequencia);
            s.AppendFormat("SequenciaProgramacao_id {0}, ", sequenciaProgramacao_id);
            s.AppendFormat("Nome {0}, ", nome);
            return s.ToString();
        }

        /// <summary>
        /// Key order: grupo, empresa, sequencia, sequenciaProgramacao_id, nome.
        /// </summary>
        public object[] key()
        {
            // Builds the key as grupo, empresa, sequencia, sequenciaProgramacao_id, nome. For
            // example, 1,1,2,3,"data" gives {1,1,2,3,"data"}. A null nome is stored as null at
            // index 4 and printed as empty text by keyToString.
            Object[] key = new Object[5];
            key.SetValue(grupo, 0);
            key.SetValue(empresa, 1);
            key.SetValue(sequencia, 2);
            key.SetValue(sequenciaProgramacao_id, 3);
            key.SetValue(nome, 4);
            return key;
        }
    }
}
