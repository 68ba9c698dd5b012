using System;
using System.Text;
using Model.Base;

namespace Model
{
    /// <summary>
    /// XML of an electronic document; Grupo, Empresa and Filial come from Documento and sequencia
    /// is numbered per filial.
    /// </summary>
    public class XmlDocumentoEletronico : Documento, Model.Base.IModel
    {
        public int sequencia { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtAlt { get; set; }
        public int tipoInclusao { get; set; }
        public string ChaveAcesso { get; set; }
        public string conteudoXml { get; set; }
        public DateTime? dtCancelamento { get; set; }
        public long? numeroProtocoloCancelamento { get; set; }
        public string motivoCancelamento { get; set; }
        public int cancelarDocumentoIdee { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", Grupo);
            s.AppendFormat("Empresa {0}, ", Empresa);
            s.AppendFormat("Filial {0}, ", Filial);
            s.AppendFormat("Sequencia {0}, ", sequencia);
            return s.ToString();
        }

        /// <summary>
        /// Key order: Grupo, Empresa, Filial, sequencia.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[4];
            key.SetValue(Grupo, 0);
            key.SetValue(Empresa, 1);
            key.SetValue(Filial, 2);
            key.SetValue(sequencia, 3);
            return key;
        }
    }
}
