/*
 * Holds the per-document-type settings of one branch, keyed by grupo, empresa, filial_id and
 * tipoDocumento_id, with references to its Filial and TipoDocumento. key() and keyToString() read
 * those four fields in the same order, so index 3 of the key array and the last label of the
 * string describe the same value.
 */
using System;
using System.Text;

namespace Model
{
    public class FilialParametro : Model.Base.IModel
    {
        /// <summary>
        /// The empty constructor leaves both references, every string and every nullable field
        /// null, and every plain int field zero.
        /// </summary>
        public FilialParametro()
        {

        }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial_id { get; set; }
        public int tipoDocumento_id { get; set; }
        public DateTime? dtinc { get; set; }
        public DateTime? dtAlt { get; set; }
        public Int32? utilizarObservacao1 { get; set; }
        public String observacao1 { get; set; }
        public String observacao2 { get; set; }
        public int jogarObservacaoPadraoAutomatica { get; set; }
        public string codigoProdutoWmsContainer { get; set; }
        public string observacaoValorMercadoriaEfeitoSeguro { get; set; }
        public int considerarCreditosStApuracao { get; set; }
        public int considerarDebitosStApuracao { get; set; }
        public string observacaoIcms { get; set; }
        public string codigoProdutoWmsCrossdocking { get; set; }
        public Int32? emitirManifestacaoDestinatario { get; set; }
        public Int32? quantidadeDocumentosLoTeManifestacaoDestinatario { get; set; }
        public int buscarDocumentos { get; set; }
        public int considerarCreditosdfApuracao { get; set; }
        public int indicadorConsultaNfe { get; set; }
        public String chaveComUnicacaoNfse { get; set; }
        public int manifestacaoDestinatarioAutomatico { get; set; }

        public virtual TipoDocumento tipoDocumento { get; set; }

        public virtual Filial filial { get; set; }
        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            // With grupo 1, empresa 2, filial_id 3 and tipoDocumento_id 55 the result is "Grupo 1,
            // Empresa 2, Filial 3, Tipo Documento 55, ".
            s.AppendFormat("Grupo {0}, ", grupo);
            s.AppendFormat("Empresa {0}, ", empresa);
            s.AppendFormat("Filial {0}, ", filial_id);
            s.AppendFormat("Tipo Documento {0}, ", tipoDocumento_id);
            return s.ToString();
        }
        public object[] key()
        {
            // Each call returns a new four-element array holding boxed copies of the int key
            // fields, so changing the array does not change the object.
            Object[] key = new Object[4];
            key.SetValue(grupo, 0);
            key.SetValue(empresa, 1);
            key.SetValue(filial_id, 2);
            key.SetValue(tipoDocumento_id, 3);
            return key;
        }

    }
}
