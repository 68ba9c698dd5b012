/*
 * Reads pickup records by their seven-part key and runs four pickup steps, each through its own
 * repository procedure. The steps are associate vehicle and driver, pass, carry out, and finish.
 * Every step sends the key in the order grupo, empresa, filial, unidade, diferenciador, serie,
 * numero, plus an emission date. Each step opens its own repository and returns the first row of
 * the procedure result, or null when the procedure returns nothing. Exceptions are rethrown
 * unchanged, so callers see database errors directly.
 */
namespace BLL
{
    using System.Linq;

    public class Coleta
    {
        /// <summary>
        /// All seven key fields must match; returns the first match or null.
        /// </summary>
        public Model.Coleta BuscaPorChave(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pdiferenciador, int pSerie, int pNumero)
        {
            Model.Coleta coleta = null;
            using (DAL.Repositorio.Coleta repositorioColeta = new DAL.Repositorio.Coleta())
            {
                coleta = repositorioColeta.getWhere(c => c.Grupo == pGrupo && c.Empresa == pEmpresa && c.Filial == pFilial && c.Unidade == pUnidade &&
                                                c.DiferenciadorNumero == pdiferenciador && c.Serie == pSerie && c.Numero == pNumero).FirstOrDefault();
            }
            return coleta;
        }

        /// <summary>
        /// Along with the key and date, passes the tractor, up to three trailers, the driver and
        /// the pAcao code through unchanged. What the action code selects is decided by the
        /// procedure.
        /// </summary>
        public Model.FuncaoSchema.Manutencao.IntechlogColetaAssociacaoProcessar AssociarVeiculoColeta(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero,
                                                                                         string pVeiculo, string pCarreta1, string pCarreta2, string pCarreta3, string pMotorista, int pAcao, System.DateTime pDataEmissao)
        {
            Model.FuncaoSchema.Manutencao.IntechlogColetaAssociacaoProcessar intechlogColetaAssociacaoProcessar = null;
            try
            {
                using (DAL.Repositorio.Coleta repositorioColeta = new DAL.Repositorio.Coleta())
                {
                    Model.FuncaoSchema.Manutencao.IntechlogColetaAssociacaoProcessar intechlogAssociar =
                        repositorioColeta.AssociarColeta(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pVeiculo, pCarreta1, pCarreta2, pCarreta3, pMotorista, pAcao, pDataEmissao).FirstOrDefault();
                    // The new instance is replaced at once by the row that was read, so the result
                    // is that row itself, or null when the procedure gave no rows.
                    if (intechlogAssociar != null)
                    {
                        intechlogColetaAssociacaoProcessar = new Model.FuncaoSchema.Manutencao.IntechlogColetaAssociacaoProcessar();
                        intechlogColetaAssociacaoProcessar = intechlogAssociar;
                    }
                }
            }
            catch (System.Exception)
            {
                // The rethrow keeps the original exception and stack, and the using block still
                // disposes the repository first.
                throw;
            }
            return intechlogColetaAssociacaoProcessar;
        }

        /// <summary>
        /// Same key and date contract as the other steps; only the procedure called differs.
        /// </summary>
        public Model.FuncaoSchema.Manutencao.IntechlogColetaPassarProcessar PassarColeta(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero,
                                                                                         System.DateTime pDataEmissao)
        {
            Model.FuncaoSchema.Manutencao.IntechlogColetaPassarProcessar intechlogColetaPassarProcessar = null;
            try
            {
                using (DAL.Repositorio.Coleta repositorioColeta = new DAL.Repositorio.Coleta())
                {
                    Model.FuncaoSchema.Manutencao.IntechlogColetaPassarProcessar intechlogPassar =
                        repositorioColeta.PassarColeta(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pDataEmissao).FirstOrDefault();
                    if (intechlogPassar != null)
                    {
                        intechlogColetaPassarProcessar = new Model.FuncaoSchema.Manutencao.IntechlogColetaPassarProcessar();
                        intechlogColetaPassarProcessar = intechlogPassar;
                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
            return intechlogColetaPassarProcessar;
        }

        /// <summary>
        /// Calls RealizarColeta with the key and date, and returns the first result row or null.
        /// </summary>
        public Model.FuncaoSchema.Manutencao.IntechlogColetaRealizarProcessar RealizarColeta(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero,
                                                                                         System.DateTime pDataEmissao)
        {
            Model.FuncaoSchema.Manutencao.IntechlogColetaRealizarProcessar intechlogColetaRealizarProcessar = null;
            try
            {
                using (DAL.Repositorio.Coleta repositorioColeta = new DAL.Repositorio.Coleta())
                {
                    Model.FuncaoSchema.Manutencao.IntechlogColetaRealizarProcessar intechlogRealizar =
                        repositorioColeta.RealizarColeta(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pDataEmissao).FirstOrDefault();
                    if (intechlogRealizar != null)
                    {
                        intechlogColetaRealizarProcessar = new Model.FuncaoSchema.Manutencao.IntechlogColetaRealizarProcessar();
                        intechlogColetaRealizarProcessar = intechlogRealizar;
                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
            return intechlogColetaRealizarProcessar;
        }

        /// <summary>
        /// Calls FinalizarColeta with the key and date, and returns the first result row or null.
        /// </summary>
        public Model.FuncaoSchema.Manutencao.IntechlogColetaFinalizarProcessar FinalizarColeta(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero,
                                                                                         System.DateTime pDataEmissao)
        {
            Model.FuncaoSchema.Manutencao.IntechlogColetaFinalizarProcessar intechlogColetaFinalizarProcessar = null;
            try
            {
                using (DAL.Repositorio.Coleta repositorioColeta = new DAL.Repositorio.Coleta())
                {
                    Model.FuncaoSchema.Manutencao.IntechlogColetaFinalizarProcessar intechlogFinalizar =
                        repositorioColeta.FinalizarColeta(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pDataEmissao).FirstOrDefault();
                    if (intechlogFinalizar != null)
                    {
                        intechlogColetaFinalizarProcessar = new Model.FuncaoSchema.Manutencao.IntechlogColetaFinalizarProcessar();
                        intechlogColetaFinalizarProcessar = intechlogFinalizar;
                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
            return intechlogColetaFinalizarProcessar;
        }
    }
}
