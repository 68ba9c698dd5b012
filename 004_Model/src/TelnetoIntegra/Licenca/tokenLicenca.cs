using System;

namespace Model.TelnetoIntegra.Licenca
{
    /// <summary>
    /// Content of a decoded licence token: client, product, CNPJ (empty for a client licence),
    /// block flag and expiry date.
    /// </summary>
    public class tokenLicenca
    {
        public long? idCli { get; set; }
        public int idProd { get; set; }
        public string cnpj { get; set; }
        public int bloq { get; set; }
        public DateTime dtval { get; set; }
    }
}
