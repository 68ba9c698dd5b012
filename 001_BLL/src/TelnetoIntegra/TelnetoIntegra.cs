/*
 * Checks whether a product license, optionally for a branch identified by CNPJ, is currently
 * authorized. StatusTokenLicenca looks up the local client id, the product and its license record,
 * then decrypts the record's token with DES into JSON. It compares the token's client, product and
 * CNPJ with the local data before checking the block flag and validity date. Failures become erro
 * with a message, while a missing license is reported as unauthorized without erro.
 */
using System;
using System.Linq;
using System.Text;

namespace BLL.TelnetoIntegra
{
    public class TelnetoIntegra
    {

        /// <summary>
        /// Without a CNPJ, only a license with no filial counts. With one, the CNPJ must resolve to
        /// a filial whose grupo, empresa and codigo match the license, so an unknown CNPJ ends in
        /// "Licença não disponível" with erro false. Any exception, including a null settings
        /// record or an undecodable token, ends in erro true carrying only the exception message.
        /// </summary>
        public Model.TelnetoIntegra.Licenca.retStatusTokenLicenca StatusTokenLicenca(int pIDProd, string pCNPJ)
        {
            Model.TelnetoIntegra.Licenca.retStatusTokenLicenca ret = new Model.TelnetoIntegra.Licenca.retStatusTokenLicenca();
            try
            {
                AboutValsalio bllAboutValsalio = new AboutValsalio();
                Model.AboutValsalio aboutValsalio = bllAboutValsalio.buscar();

                if (aboutValsalio.idClienteTelnetoIntegra == null)
                {
                    ret.erro = true;
                    ret.mensagem = "Processo Abortado! Cliente não encontrado.";
                    return ret;
                }
                               
                ProdutoDistribuicao bllProdDist = new ProdutoDistribuicao();
                Model.ProdutoDistribuicao modProd = bllProdDist.Select(pIDProd);
                                
                if (modProd == null)
                {
                    ret.erro = true;
                    ret.mensagem = "Processo Abortado! Produto não encontrado.";
                    return ret;
                }
                
                ProdutoDistribuicao_Licenca bllproddistlic = new ProdutoDistribuicao_Licenca();
                Model.ProdutoDistribuicao_Licenca modproddistlic = null;

                if (string.IsNullOrEmpty(pCNPJ))
                {
                    modproddistlic = bllproddistlic.Select(x => x.idproddist == pIDProd && x.filial == null).FirstOrDefault();
                }
                else
                {
                    Filial bllfilial = new Filial();
                    Model.Filial modfilial = bllfilial.buscarFilial(pCNPJ);
                    if (modfilial != null)
                    {
                        modproddistlic = bllproddistlic.Select(x => x.idproddist == pIDProd && x.grupo == modfilial.grupo &&
                            x.empresa == modfilial.empresa_id &&
                            x.filial == modfilial.codigo).FirstOrDefault();
                    }
                }

                // No license record means unauthorized but not an error, so callers must read
                // autorizado and not just erro.
                if (modproddistlic == null)
                {
                    ret.erro = false;
                    ret.mensagem = "Licença não disponível.";
                    ret.autorizado = false;
                    return ret;
                }

                if (string.IsNullOrEmpty(modproddistlic.token))
                {
                    ret.erro = true;
                    ret.mensagem = "Processo Abortado! Token não definido.";
                    return ret;
                }

                // Decryption and JSON parsing both throw on a malformed token, and that exception
                // reaches the catch below.
                string varToken = ObterTextoToken("YOUR_KEY", "YOUR_IV_HERE", modproddistlic.token);

                Model.TelnetoIntegra.Licenca.tokenLicenca Token = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Model.TelnetoIntegra.Licenca.tokenLicenca>(varToken);

                // The token must carry the same client id as the local settings and the requested
                // product id.
                if ((long?)aboutValsalio.idClienteTelnetoIntegra != Token.idCli)
                {
                    ret.erro = true;
                    ret.mensagem = "Processo Abortado! Token com divergência de cliente.";
                    return ret;
                }
                if (pIDProd != Token.idProd)
                {
                    ret.erro = true;
                    ret.mensagem = "Processo Abortado! Token com divergência de produto.";
                    return ret;
                }
                
                // For a branch license, the token must carry a CNPJ equal, as an exact string, to
                // the one requested. A token without a CNPJ is rejected as the wrong license type.
                if (!string.IsNullOrEmpty(pCNPJ))
                {
                    if (string.IsNullOrEmpty(Token.cnpj))
                    {
                        ret.erro = true;
                        ret.mensagem = "Processo Abortado! Token com divergência de Tipo de licença.";
                        return ret;
                    }

                    if (pCNPJ != Token.cnpj)
                    {
                        ret.erro = true;
                        ret.mensagem = "Processo Abortado! Token com divergência de CNPJ.";
                        return ret;
                    }
                }

                ret.erro = false;

                // bloq equal to 1 takes precedence over the date. Otherwise only the date part of
                // dtval counts, so a license valid until today stays authorized for the whole day.
                if (Token.bloq == 1)
                {
                    ret.autorizado = false;
                    ret.mensagem = "Licença expirada.";
                }
                else if (Token.dtval.Date < DateTime.Now.Date)
                {
                    ret.autorizado = false;
                    ret.mensagem = "Licença expirada.";
                }
                else
                {
                    ret.autorizado = true;
                    ret.mensagem = "Licença liberada.";
                }

            }
            catch (Exception e)
            {
                string message = e.Message == null ? "" : e.Message.ToString();
                string innerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string stackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                string erroSalvar = string.Format("{0}", message);
                String errorMessage = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", message, innerException, stackTrace);

                ret.erro = true;
                ret.mensagem = erroSalvar;

            }
           
            return ret;
        }

        // Para criar a Chave do Token - Encriptar
        private string ObterTokenTexto(string pPublicKey, string pSecretKey, string pTexto)
        {
            // Works as the inverse of ObterTextoToken: UTF-8 text is DES-encrypted and returned as
            // Base64. It uses the same argument roles, so its output decodes there.
            string ret = "";

            byte[] Key = new byte[0];

            Key = Encoding.UTF8.GetBytes(pSecretKey);

            byte[] InitVector = new byte[0];

            InitVector = Encoding.UTF8.GetBytes(pPublicKey);

            byte[] data = Encoding.UTF8.GetBytes(pTexto);

            using (System.Security.Cryptography.DESCryptoServiceProvider DES = new System.Security.Cryptography.DESCryptoServiceProvider())
            {
                System.IO.MemoryStream Y = new System.IO.MemoryStream();

                // The bytes of the first argument are passed as the DES key and those of the
                // second as the IV. DES accepts only 8-byte values for both, and other lengths
                // throw.
                System.Security.Cryptography.CryptoStream CS = new System.Security.Cryptography.CryptoStream(Y, DES.CreateEncryptor(InitVector, Key), System.Security.Cryptography.CryptoStreamMode.Write);

                CS.Write(data, 0, data.Length);
                // FlushFinalBlock writes the padded last block; reading Y before it would lose the
                // tail.
                CS.FlushFinalBlock();

                ret = Convert.ToBase64String(Y.ToArray());
            }

            return ret;
        }

        // Para pegar a Chave do Token - Desencriptado
        private string ObterTextoToken(string pPublicKey, string pSecretKey, string pToken)
        {
            string ret = "";

            byte[] Key = new byte[0];

            Key = Encoding.UTF8.GetBytes(pSecretKey);

            byte[] InitVector = new byte[0];

            InitVector = Encoding.UTF8.GetBytes(pPublicKey);

            System.IO.MemoryStream Y = null;

            // Spaces are turned back into '+' before Base64 decoding, so a token in which '+'
            // signs were replaced by spaces still decodes.
            byte[] data = new byte[pToken.Replace(" ", "+").Length];

            data = Convert.FromBase64String(pToken.Replace(" ", "+"));

            using (System.Security.Cryptography.DESCryptoServiceProvider DES = new System.Security.Cryptography.DESCryptoServiceProvider())
            {
                Y = new System.IO.MemoryStream();

                // Uses the same key and IV roles as ObterTokenTexto. A mismatch usually shows up
                // as a padding error thrown by FlushFinalBlock.
                System.Security.Cryptography.CryptoStream CS = new System.Security.Cryptography.CryptoStream(Y, DES.CreateDecryptor(InitVector, Key), System.Security.Cryptography.CryptoStreamMode.Write);

                CS.Write(data, 0, data.Length);
                CS.FlushFinalBlock();

                // The decrypted bytes are read as UTF-8, and StatusTokenLicenca expects them to be
                // the license JSON.
                ret = Encoding.UTF8.GetString(Y.ToArray());

            }
            return ret;
        }
    }
    
}
