/*
 * Holds log rows keyed by Grupo, Empresa and Sequencia plus SequenciaLog, which tells apart
 * several rows under the same three leading values. LogErro is a plain pair of a message and a
 * TipoErroLog that has no key and does not implement IModel.
 */
using System;
using System.Text;

namespace Model
{
    public class LoteExportacaoEdiLog : Model.Base.IModel
    {
        public int Grupo { get; set; }
        public int Empresa { get; set; }
        public Int64 Sequencia { get; set; }        
        public int SequenciaLog { get; set; }        
        public int? TipoValidacao { get; set; }
        public string Descricao { get; set; }
        public string Complemento { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("grupo {0} ", this.Grupo);
            s.AppendFormat("empresa {0} ", this.Empresa);
            s.AppendFormat("sequencia {0} ", Sequencia);
            s.AppendFormat("sequencialog {0} ", SequenciaLog);
            return s.ToString();
        } 
        public Object[] key()
        {
            // The array order matches keyToString: Grupo, Empresa, Sequencia boxed as a long, then
            // SequenciaLog.
            Object[] key = new Object[4];
            key.SetValue(this.Grupo , 0);
            key.SetValue(this.Empresa, 1);
            key.SetValue(Sequencia, 2);
            key.SetValue(SequenciaLog, 3);
            return key;
        }
    }


    public class LogErro
    {
        public string Mensagem { get; set; }
        public TipoErroLog TipoLog { get; set; }
    }
}
