/*
 * Holds a record with its own eight-part key, declared directly rather than inherited. It uses the
 * same seven label words as Conhecimento's keyToString, with SequenciaNotaFiscal appended as the
 * eighth part.
 */
using System;
using System.Text;
using Model.Base;

namespace Model
{
    public class Conhecimento_notafiscal : IModel
    {

		/* Constructor */
		public Conhecimento_notafiscal() {
		}
		
		public int Grupo { get; set; }
		public int Empresa { get; set; }
		public int Filial { get; set; }
		public int Unidade { get; set; }
		public int DiferenciadorNumero { get; set; }
		public int Serie { get; set; }
		public int Numero { get; set; }
		/// <summary>
		/// This is the eighth key part, added last in both key() and keyToString().
		/// NumeroNotaFiscal and SerieNotaFiscal are not part of the key.
		/// </summary>
		public int SequenciaNotaFiscal { get; set; }
		public int NumeroNotaFiscal { get; set; }
		public string SerieNotaFiscal { get; set; }
		public string Modelo { get; set; }
		public DateTime? DtInc { get; set; }
		public DateTime? DtAlt { get; set; }
		public DateTime? DtEmissao { get; set; }
		public string ChaveAcessoNfe { get; set; }

        /// <summary>
        /// Every key part is a non-nullable int, so the returned array never holds null; with
        /// SequenciaNotaFiscal set to 2, index 7 holds a boxed 2.
        /// </summary>
        public object[] key()
        {
            object[] os = new object[8];
            os.SetValue(Grupo, 0);
            os.SetValue(Empresa, 1);
            os.SetValue(Filial, 2);
            os.SetValue(Unidade, 3);
            os.SetValue(DiferenciadorNumero, 4);
            os.SetValue(Serie, 5);
            os.SetValue(Numero, 6);
            os.SetValue(SequenciaNotaFiscal, 7);
            return os;
        }

        public string keyToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("grupo {0} ", Grupo);
            sb.AppendFormat("empresa {0} ", Empresa);
            sb.AppendFormat("filial {0} ", Filial);
            sb.AppendFormat("unidade {0} ", Unidade);
            sb.AppendFormat("diferenciadornumero {0} ", DiferenciadorNumero);
            sb.AppendFormat("serie {0} ", Serie);
            sb.AppendFormat("numero {0} ", Numero);
            sb.AppendFormat("sequencianotafiscal {0} ", SequenciaNotaFiscal);
            // The text ends with the sequencianotafiscal label, its value and a trailing space.
            return sb.ToString();
        }

    }
}
