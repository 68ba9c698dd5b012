/*
 * Pre-invoice row that combines the inherited Documento fields with its own import, vehicle,
 * payment and fuel data. Identity is the int id alone, so neither key nor keyToString reads any
 * Documento field. All properties are plain get/set with no checks, so keeping values such as
 * valorTotal and valorApagar consistent is left to the code that fills them.
 */
using System;
using System.Text;
using Model.Enums;
using Model.Enums.EdiImportacao;

namespace Model
{
    /// <summary>
    /// Simple pre-invoice read from a fuel-card (CTF) or toll file, before it becomes an entry invoice;
    /// the document key fields come from Documento. All pre-invoices of one import share
    /// identificadorImportacao.
    /// </summary>
    public class PreNotaFiscalSimples : Model.Base.Documento, Model.Base.IModel
    {
        public int id { get; set; }
        public string fornecedor { get; set; }
        public string CnpjCpfCodigoEmissor { get; set; }
        /// <summary>
        /// Nullable, while dtEntrada is not: a missing issue date stays null, but an unset entry
        /// date reads as DateTime.MinValue.
        /// </summary>
        public DateTime? DtEmissao { get; set; }
        public DateTime dtEntrada { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dTProcessado { get; set; }
        public DateTime? dtFinalizacaoImportacao { get; set; }
        public int codigoUsuario { get; set; }
        public int usuarioEmissor { get; set; }
        public int semaforo { get; set; }
        public string identificadorImportacao { get; set; }
        public int executandoImportacao { get; set; }
        /// <summary>
        /// tipo, status and Situacao are enums brought in by the Model.Enums usings, so stored
        /// values must map to their members.
        /// </summary>
        public TipoNotaFiscalSimples tipo { get; set; }
        public Status status { get; set; }
        public SituacaoDocumento Situacao { get; set; }
        /// <summary>
        /// An int rather than a bool, like semaforo and executandoImportacao; this class checks no
        /// range on any of them.
        /// </summary>
        public int Cancelado { get; set; }
        public string ErroImportacao { get; set; }
        public string veiculo { get; set; }
        public string motorista { get; set; }
        public int? tipoFrota { get; set; }
        public int? empresalocado { get; set; }
        public int? filialLocado { get; set; }
        public int? unidadeLocado { get; set; }
        public string cnpjCpfCodigoVeiculo { get; set; }
        public int? filialproprietaria { get; set; }
        public int? condicaoPagamento { get; set; }
        public int? formaPagamento { get; set; }
        public int moedaUtilizada { get; set; }
        public string tipoCombustivel { get; set; }
        public string complementoDescricaoProduto { get; set; }
        /// <summary>
        /// All quantity and money totals are nullable decimals, so a figure absent from the source
        /// can stay null instead of zero.
        /// </summary>
        public decimal? quantidadeTotalCombustivel { get; set; }
        public decimal? valorUnitario { get; set; }
        public decimal? valorTotal { get; set; }
        public decimal? valorDesconto { get; set; }
        public decimal? valorApagar { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Id {0}, ", id);
            return s.ToString();
        }

        /// <summary>
        /// Key order: id.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(id, 0);
            return key;
        }
    }
}
