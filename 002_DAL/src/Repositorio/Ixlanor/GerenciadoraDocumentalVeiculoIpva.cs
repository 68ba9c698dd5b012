/*
 * Persists Model.Ixlanor.GerenciadoraDocumentalVeiculoIPVA rows and offers a lookup through the
 * ConsultaIpvaDpvat schema function. The key-based methods follow the existence-check-then-write
 * pattern, logging and returning null or false on failure. GetExisteIpvaDpvatVencimento passes a
 * renavam code, a due date and two indicators to the function and returns the first row it yields.
 */
using DAL.Repositorio.Base;
using Logger;
using Model.Ixlanor;
using System;
using System.Linq;
using System.Text;

namespace DAL.Repositorio.Ixlanor
{
    public class GerenciadoraDocumentalVeiculoIpva : Repositorio<Model.Ixlanor.GerenciadoraDocumentalVeiculoIPVA>, IDisposable
    {
        public GerenciadoraDocumentalVeiculoIpva() : base() { }
        public GerenciadoraDocumentalVeiculoIpva(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Only the argument's key is used; the result is null when no row matches.
        /// </summary>
        public Model.Ixlanor.GerenciadoraDocumentalVeiculoIPVA buscar( Model.Ixlanor.GerenciadoraDocumentalVeiculoIPVA pGerenciadoraDocumentalVeiculoIPVA )
        {
            return this.get(pGerenciadoraDocumentalVeiculoIPVA.key());
        }
        /// <summary>
        /// An existing key returns the stored row unchanged; null means insert threw.
        /// </summary>
        public Model.Ixlanor.GerenciadoraDocumentalVeiculoIPVA inserir( Model.Ixlanor.GerenciadoraDocumentalVeiculoIPVA pGerenciadoraDocumentalVeiculoIPVA )
        {
            Model.Ixlanor.GerenciadoraDocumentalVeiculoIPVA GerenciadoraDocumentalVeiculoIPVA = get(pGerenciadoraDocumentalVeiculoIPVA.key());
            if ( GerenciadoraDocumentalVeiculoIPVA == null )
            {
                try
                {
                    return insert(pGerenciadoraDocumentalVeiculoIPVA);
                }
                catch ( Exception ex )
                {
                    Logger.Logger.error(this.ToString(), ex);
                }
                return null;
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "ixlanor.gerenciadoradocumentalveiculo_ipva :" + pGerenciadoraDocumentalVeiculoIPVA.keyToString() + " Já existe");
                return GerenciadoraDocumentalVeiculoIPVA;
            }
        }

        /// <summary>
        /// False for a missing key (debug log) and for a throwing update (error log).
        /// </summary>
        public bool alterar( Model.Ixlanor.GerenciadoraDocumentalVeiculoIPVA pGerenciadoraDocumentalVeiculoIPVA )
        {
            if ( get(pGerenciadoraDocumentalVeiculoIPVA.key()) != null )
            {
                try
                {
                    update(pGerenciadoraDocumentalVeiculoIPVA);
                    return true;
                }
                catch ( Exception ex )
                {
                    Logger.Logger.error(this.ToString(), ex);
                }
                return false;
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "ixlanor.gerenciadoradocumentalveiculo_ipva :" + pGerenciadoraDocumentalVeiculoIPVA.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// No existence check; exceptions from delete are logged and become false.
        /// </summary>
        public bool deletar( Model.Ixlanor.GerenciadoraDocumentalVeiculoIPVA pGerenciadoraDocumentalVeiculoIPVA )
        {
            try
            {
                delete(pGerenciadoraDocumentalVeiculoIPVA);
                return true;
            }
            catch ( Exception ex )
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return false;
        }

        

        /// <summary>
        /// Returns the first row from executaFuncao, or null both when the function returns no rows
        /// and when the call throws, so null does not distinguish "not found" from a failure. The
        /// text collected in parametros is used only for the debug log written after a successful
        /// call.
        /// </summary>
        public Model.FuncaoSchema.Ixlanor.ConsultaIpvaDpvat GetExisteIpvaDpvatVencimento(string pCodigoRenavam, DateTime pVencimento, int pIndicadorIpvaDpvat, int pIndicadorIpvaParcela )
        {
            Model.FuncaoSchema.Ixlanor.ConsultaIpvaDpvat consulta = null;
            StringBuilder parametros = new StringBuilder();
            // AppendFormat without a format provider uses the current culture, so the logged date
            // appears in the machine's date format.
            parametros.AppendFormat("Código Renavam {0}, ", pCodigoRenavam);
            parametros.AppendFormat("Data Vencimento {0}, ", pVencimento);
            parametros.AppendFormat("Indicador IPVA/DPVAT {0}, ", pIndicadorIpvaDpvat);
            parametros.AppendFormat("Indicador IPVA Parcela {0}, ", pIndicadorIpvaParcela);
            try
            {
                // FirstOrDefault keeps only the first row; any further rows the function returns
                // are ignored.
                consulta = this.executaFuncao<Model.FuncaoSchema.Ixlanor.ConsultaIpvaDpvat>(new DAL.Repositorio.FuncaoSchema.Ixlanor.ConsultaIpvaDpvat(pCodigoRenavam,pVencimento,pIndicadorIpvaDpvat,pIndicadorIpvaParcela)).FirstOrDefault();
                
                Logger.Logger.debug(this.ToString(), "ConsultaIpvaDpvat" + parametros.ToString());
            }
            catch ( Exception ex )
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return consulta;
        }
    }
}
