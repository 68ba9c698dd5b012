/*
 * Passes LoteExportacaoEdiRegistro calls through to its repository: lookup by group, company,
 * batch sequence and record sequence, update, insert, and a search by the key of the exported
 * document. Each method creates and disposes its own repository, so the class keeps no state.
 */
using System;
using System.Linq;

namespace BLL
{
    public class LoteExportacaoEdiRegistro
    {
        public Model.LoteExportacaoEdiRegistro Select(int pGrupo, int pEmpresa, long pSequencia, int pSequenciaRegistro)
        {
            Model.LoteExportacaoEdiRegistro oLoteExportacaoEdiRegistro = null;

            using (DAL.Repositorio.LoteExportacaoEdiRegistro oDALLoteExportacaoEdiRegistro = new DAL.Repositorio.LoteExportacaoEdiRegistro())
            {
                oLoteExportacaoEdiRegistro = oDALLoteExportacaoEdiRegistro.Buscar(pGrupo, pEmpresa, pSequencia, pSequenciaRegistro);
            }

            return oLoteExportacaoEdiRegistro;
        }

        public void Atualizar(Model.LoteExportacaoEdiRegistro pLoteExportacaoEdiRegistro)
        {
            using (DAL.Repositorio.LoteExportacaoEdiRegistro DALLoteExportacaoEdiRegistro = new DAL.Repositorio.LoteExportacaoEdiRegistro())
            {
                DALLoteExportacaoEdiRegistro.Alterar(pLoteExportacaoEdiRegistro);
            }
        }

        public Model.LoteExportacaoEdiRegistro Incluir(Model.LoteExportacaoEdiRegistro pLoteExportacaoEdiRegistro)
        {
            using (DAL.Repositorio.LoteExportacaoEdiRegistro DALLoteExportacaoEdiRegistro = new DAL.Repositorio.LoteExportacaoEdiRegistro())
            {
                return DALLoteExportacaoEdiRegistro.Inserir(pLoteExportacaoEdiRegistro);
            }
        }

        /// <summary>
        /// Finds the export record by the source document's key instead of the batch key.
        /// </summary>
        public Model.LoteExportacaoEdiRegistro SelectChaveDocumento(int pGrupo, int pEmpresa, int pFilial, int pUnidade, DateTime pDateEmissao, int pDiferenciadorNumero, int pSerie, int pNumeroDocumento)
        {
            Model.LoteExportacaoEdiRegistro oLoteExportacaoEdiRegistro = null;

            using (DAL.Repositorio.LoteExportacaoEdiRegistro oDALLoteExportacaoEdiRegistro = new DAL.Repositorio.LoteExportacaoEdiRegistro())
            {
                // Every part of the document key must match: group, company, branch, unit, issue
                // date, number differentiator, series and number. Only records whose SituacaoEnvio
                // is "E" count. FirstOrDefault gives null when nothing matches and the first
                // result when several do. The issue date is compared with ==, so its time part
                // must match as well.
                oLoteExportacaoEdiRegistro = oDALLoteExportacaoEdiRegistro.getWhere(x => x.GrupoDocumento == pGrupo && x.EmpresaDocumento == pEmpresa && x.FilialDocumento == pFilial && x.UnidadeDocumento == pUnidade && x.DtEmissaoDocumento == pDateEmissao && x.DiferenciadorNumeroDocumento == pDiferenciadorNumero && x.SerieDocumento == pSerie && x.NumeroSequenciaDocumento == pNumeroDocumento && x.SituacaoEnvio == "E").FirstOrDefault();
            }

            return oLoteExportacaoEdiRegistro;
        }
    }
}
