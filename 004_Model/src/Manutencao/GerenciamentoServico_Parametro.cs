/*
 * Describes one named parameter of a managed service; the key is the pair codigoservico and
 * nomeparametro, so as far as key is concerned the same parameter name may appear under different
 * services.
 */
using System;
using System.Text;

namespace Model.Manutencao
{
    /// <summary>
    /// Parameter of a managed service (manutencao.gerenciamentoservico_parametro).
    /// </summary>
    public class GerenciamentoServico_Parametro : Model.Base.IModel
    {
        public int codigoservico { get; set; }
        public string nomeparametro { get; set; }
        public string descricaoparametro { get; set; }
        public int formatoparametro { get; set; }
        /// <summary>
        /// valorparametro stays a string whatever formatoparametro holds; no conversion happens
        /// here.
        /// </summary>
        public string valorparametro { get; set; }
        public int visivel { get; set; }
        public int lista { get; set; }
        public string agrupador { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Codigoservico {0}, ", codigoservico);
            // A null nomeparametro formats as empty text: "Nomeparametro , ".
            s.AppendFormat("Nomeparametro {0}, ", nomeparametro);
            return s.ToString();
        }

        /// <summary>
        /// Key order: codigoservico, nomeparametro.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[2];
            key.SetValue(codigoservico, 0);
            // The order matches keyToString: the service code first, the name second.
            key.SetValue(nomeparametro, 1);
            return key;
        }
    }
}
