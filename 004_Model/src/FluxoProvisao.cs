/*
 * Holds one dated entry with nullable debit and credit values, a source-document reference in the
 * fields ending in Old and a second document reference in the fields ending in Baixa. Its key is
 * grupo, empresa and sequencia. filial and unidade_id are stored but appear in neither key() nor
 * keyToString().
 */
using System;
using System.Text;

namespace Model
{
    public class FluxoProvisao : Model.Base.IModel
    {
        public FluxoProvisao()
        {

        }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int? fluxoGrupo_id { get; set; }
        public int? fluxoSubGrupo_id { get; set; }
        public int? reduzido_id { get; set; }
        public DateTime? dt { get; set; }
        public DateTime? dtinc { get; set; }
        public DateTime? dtAlt { get; set; }
        public string descricao { get; set; }
        /// <summary>
        /// Both amounts are nullable decimals, so an entry can carry a debit, a credit, both or
        /// neither, and code that adds them has to handle null.
        /// </summary>
        public decimal? valorDebito { get; set; }
        public decimal? valorCredito { get; set; }
        public int? ativoInativo { get; set; }
        public int? filial { get; set; }
        public int? unidade_id { get; set; }
        public DateTime? dtinativo { get; set; }
        public int sequencia { get; set; }
        /// <summary>
        /// The six fields ending in Old identify a document by type, grupo, empresa, filial,
        /// unidade and sequence, and each one can be null independently of the others.
        /// </summary>
        public int? tipoDocumentoOrigemOld { get; set; }
        public int? grupoDocumentoOrigemOld { get; set; }
        public int? empresaDocumentoOrigemOld { get; set; }
        public int? filialDocumentoOrigemOld { get; set; }
        public int? unidadeDocumentoOrigemOld { get; set; }
        public int? sequenciaDocumentoOrigemOld { get; set; }
        public string cnpjCpfCodigo { get; set; }
        public int? vinculo_id { get; set; }
        public DateTime? dtInicial { get; set; }
        public DateTime? dtFinal { get; set; }
        public int? usuarioMark { get; set; }
        /// <summary>
        /// dtBaixa and the fields ending in DocumentoBaixa describe another document, adding the
        /// issuer code, emission date, series and number to the parts used by the Old reference.
        /// </summary>
        public DateTime? dtBaixa { get; set; }
        public int? tipoDocumentoBaixa { get; set; }
        public int? grupoDocumentoBaixa { get; set; }
        public int? empresaDocumentoBaixa { get; set; }
        public int? filialDocumentoBaixa { get; set; }
        public int? unidadeDocumentoBaixa { get; set; }
        public string cnpjCpfCodigoDocumentoBaixa { get; set; }
        public DateTime? dtEmissaoDocumentoBaixa { get; set; }
        public int? serieDocumentoBaixa { get; set; }
        public int? numeroDocumentoBaixa { get; set; }
        public int? situacao { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            // Labels here are lowercase and separated only by spaces, so grupo 1, empresa 2 and
            // sequencia 7 give "grupo 1 empresa 2 sequencia 7 ".
            s.AppendFormat("grupo {0} ", grupo);
            s.AppendFormat("empresa {0} ", empresa);
            s.AppendFormat("sequencia {0} ", sequencia);
            
            return s.ToString();
        }
        public object[] key()
        {
            Object[] key = new Object[3];
            key.SetValue(grupo, 0);
            key.SetValue(empresa, 1);
            key.SetValue(sequencia, 2);            
            return key;
        }
    }
    
}
