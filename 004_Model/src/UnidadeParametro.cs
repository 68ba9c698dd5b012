/*
 * Per-unit settings for one document type, keyed by grupo, empresa, filial, unidade and
 * tipoDocumento. keyToString and key emit those five fields in that order and leave out the two
 * nullable settings.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Parameters of a unit for one document type.
    /// </summary>
    public class UnidadeParametro : Model.Base.IModel
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int tipoDocumento { get; set; }
        /// <summary>
        /// Both optional settings are int?, so null means unset, and changing them never changes
        /// the key.
        /// </summary>
        public int? condicaoPagamento_id { get; set; }
        public int? diferenciadorNumeroPadrao { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", grupo);
            s.AppendFormat("Empresa {0}, ", empresa);
            s.AppendFormat("Filial {0}, ", filial);
            s.AppendFormat("Unidade {0}, ", unidade);
            s.AppendFormat("TipoDocumento {0}, ", tipoDocumento);
            return s.ToString();
        }

        /// <summary>
        /// Key order: grupo, empresa, filial, unidade, tipoDocumento.
        /// </summary>
        public object[] key()
        {
            // Five slots: the same four positions a unit key uses, then tipoDocumento at index 4.
            Object[] key = new Object[5];
            key.SetValue(grupo, 0);
            key.SetValue(empresa, 1);
            key.SetValue(filial, 2);
            key.SetValue(unidade, 3);
            key.SetValue(tipoDocumento, 4);
            return key;
        }
    }
}
