/*
 * Holds named string parameters keyed by grupo, empresa, sequencia_id and sequenciaParametro, so a
 * single batch can hold many parameters told apart by sequenciaParametro. The empty constructor
 * leaves the sequencia reference null.
 */
using System;
using System.Text;

namespace Model
{
    public class LoteExportacaoEdiParametro : Model.Base.IModel
    {
        public LoteExportacaoEdiParametro()
        {
        }
        public int grupo { get; set; }
        public int empresa { get; set; }
        /// <summary>
        /// sequencia_id is Int64, the same type as LoteExportacaoEdi.sequencia, so the batch key
        /// value copies across without conversion.
        /// </summary>
        public Int64 sequencia_id { get; set; }
        public int sequenciaParametro { get; set; }
        public String nome { get; set; }
        public String descricao { get; set; }
        /// <summary>
        /// valor is a string, so callers must parse any numeric or date value themselves.
        /// </summary>
        public String valor { get; set; }
        /// <summary>
        /// The batch the parameter belongs to, by grupo, empresa and sequencia_id.
        /// </summary>
        public virtual LoteExportacaoEdi sequencia { get; set; }

        

        public string keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("grupo {0} ", grupo);
            s.AppendFormat("empresa {0} ", empresa);
            s.AppendFormat("sequencia {0} ", sequencia_id);
            s.AppendFormat("sequenciaparametro {0} ", sequenciaParametro);
            return s.ToString();
        }
        public Object[] key()
        {
            Object[] key = new Object[4];
            key.SetValue(grupo, 0);
            key.SetValue(empresa, 1);
            key.SetValue(sequencia_id, 2);
            key.SetValue(sequenciaParametro, 3);
            return key;
        }
    }
}
