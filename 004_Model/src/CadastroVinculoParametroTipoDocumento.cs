using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Settings of a registered supplier (cnpjCpfCodigo) for one document type: payment form and the
    /// default product, accounting codes and cost centre of its imported toll receipts.
    /// </summary>
    public class CadastroVinculoParametroTipoDocumento : Model.Base.IModel
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public string cnpjCpfCodigo { get; set; }
        public int tipoCodigo { get; set; }
        public int tipoDocumento { get; set; }
        public int? formaPagamento1 { get; set; }
        public string produtoPadraoImportacaoPedagio { get; set; }
        public int? grupoProdutoPadraoImportacaoPedagio { get; set; }
        public int? subGrupoProdutoPadraoImportacaoPedagio { get; set; }
        public int? reduzidoImportacaoPedagio { get; set; }
        public int? baseParaImportacaoPedagio { get; set; }
        public int? centroCustoImportacaoPedagio { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", grupo);
            s.AppendFormat("Empresa {0}, ", empresa);
            s.AppendFormat("CnpjCpfCodigo {0}, ", cnpjCpfCodigo);
            s.AppendFormat("TipoCodigo {0}, ", tipoCodigo);
            s.AppendFormat("TipoDocumento {0}, ", tipoDocumento);
            return s.ToString();
        }

        /// <summary>
        /// Key order: grupo, empresa, cnpjCpfCodigo, tipoCodigo, tipoDocumento.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[5];
            key.SetValue(grupo, 0);
            key.SetValue(empresa, 1);
            key.SetValue(cnpjCpfCodigo, 2);
            key.SetValue(tipoCodigo, 3);
            key.SetValue(tipoDocumento, 4);
            return key;
        }
    }
}
