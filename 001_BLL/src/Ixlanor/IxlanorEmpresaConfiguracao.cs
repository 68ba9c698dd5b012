/*
 * Validates access tokens and records the caller's group, company and branch in thread-static
 * fields that other business classes read later. validaToken finds the company and its
 * configuration from data carried in the token. The parameterless select() then finds the
 * configuration again using those fields. Both calls must therefore happen on the same thread, and
 * select() returns nothing useful before a successful validation.
 */
using DAL.Repositorio.Ixlanor;
using Logger;
using Model.Ixlanor;
using System;
using System.Linq;
using System.Text;

namespace BLL.Ixlanor
{
    public class IxlanorEmpresaConfiguracao
    {
        // The company of the last valid token, kept per thread so that concurrent requests do not
        // see each other's company.
        [ThreadStatic]
        public static int grupo;
        [ThreadStatic]
        public static int empresa;
        [ThreadStatic]
        public static int filial;

        /// <summary>
        /// Looks up the configuration by empresa_id; null when absent.
        /// </summary>
        public Model.Ixlanor.IxlanorEmpresaConfiguracao select(long empresaConfiguracaoId)
        {
            var repIxlanorEmpresaConfiguracao = new DAL.Repositorio.Ixlanor.IxlanorEmpresaConfiguracao();
            return repIxlanorEmpresaConfiguracao.getWhere(x => x.empresa_id == empresaConfiguracaoId).FirstOrDefault();
        }

        public Model.Ixlanor.IxlanorEmpresaConfiguracao select()
        {
            var repIxlanorEmpresaConfiguracao = new DAL.Repositorio.Ixlanor.IxlanorEmpresaConfiguracao();
            // Filters on the thread-static group and company, so before any successful validaToken
            // on this thread it searches with zeros.
            return repIxlanorEmpresaConfiguracao.getWhere(x => (x.grupo == IxlanorEmpresaConfiguracao.grupo && x.empresa == IxlanorEmpresaConfiguracao.empresa)).FirstOrDefault();
        }

        /// <summary>
        /// Returns true only when the token decodes, an active company matches its CNPJ root, and a
        /// configuration holds this exact token for the requested type. Only types 1 and 2 can
        /// succeed; any other type leaves result null and returns false.
        /// </summary>
        public bool validaToken(string token, int tipoToken)
        {
            try
            {
                // The token is Base64 text whose decoded form starts with a CNPJ before the first
                // '-'. For example, "12345678000199-x" gives CNPJ "12345678000199" and root
                // "12345678". A decoded CNPJ shorter than 8 characters throws and ends in the
                // catch.
                string cnpjEmpresa = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(token)).Split('-')[0];
                string cnpjRaiz = cnpjEmpresa.Substring(0, 8);

                var repEmpresa = new DAL.Repositorio.Empresa();

                var empresaModel = repEmpresa.getWhere(x => x.cnpj == cnpjRaiz && x.ativoInativo == 1).FirstOrDefault();

                if (empresaModel == null)
                    return false;

                var repIxlanorEmpresaConfiguracao = new DAL.Repositorio.Ixlanor.IxlanorEmpresaConfiguracao();
                Model.Ixlanor.IxlanorEmpresaConfiguracao result = null;
                int? codigoFilial = null;

                switch (tipoToken)
                {
                    // Type 1 compares against tokenAcessoServico and leaves the branch unset, so
                    // filial becomes 0.
                    case 1:
                        result = repIxlanorEmpresaConfiguracao.getWhere(x => x.tokenAcessoServico == token && x.grupo == empresaModel.grupo_id && x.empresa == empresaModel.codigo).FirstOrDefault();
                        break;
                    // Type 2 compares against tokenAcessoUpDocs and also resolves the branch from
                    // the full CNPJ. If no branch is found, reading codigo throws and the method
                    // returns false.
                    case 2:
                        result = repIxlanorEmpresaConfiguracao.getWhere(x => x.tokenAcessoUpDocs == token && x.grupo == empresaModel.grupo_id && x.empresa == empresaModel.codigo).FirstOrDefault();
                        var empresaFilial = new DAL.Repositorio.Filial().buscaFilialPorCNPJ(cnpjEmpresa);
                        codigoFilial = empresaFilial.codigo;
                        break;
                    default:
                        break;
                }

                if (result == null)
                    return false;

                // The thread-static fields are written only after a match, so a failed validation
                // leaves the previous values on this thread unchanged.
                grupo = empresaModel.grupo_id;
                empresa = empresaModel.codigo;
                filial = codigoFilial ?? 0;

                return true;
            }
            catch (Exception ex)
            {
                // Malformed Base64, a short CNPJ or a lookup failure is logged here and turns into
                // a false return.
                Logger.Logger.error(this.ToString(), ex);
            }

            return false;
        }
    }
}
