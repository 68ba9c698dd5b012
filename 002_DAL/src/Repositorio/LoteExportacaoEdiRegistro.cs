/*
 * Handles Model.LoteExportacaoEdiRegistro rows, which can be found in two ways. One is by their
 * own Grupo, Empresa, Sequencia and SequenciaRegistro. The other is by the eight ...Documento
 * fields of a document. Inserir checks for duplicates with the same four-field filter as Buscar,
 * while Alterar uses the key. Both log failures instead of throwing.
 */
using System;
using System.Linq;
using DAL.Repositorio.Base;
using Model;

namespace DAL.Repositorio
{
    public class LoteExportacaoEdiRegistro : Repositorio<Model.LoteExportacaoEdiRegistro>, IDisposable
    {
        public LoteExportacaoEdiRegistro()
            : base()
        {
        }

        public LoteExportacaoEdiRegistro(ITransacao trx)
            : base(trx)
        {
        }

        #region Funções

        public Model.LoteExportacaoEdiRegistro Buscar(int pGrupo, int pEmpresa, long pSequencia, int pSequenciaRegistro)
        {
            // Matches all four values and returns null when no row fits.
            return getWhere(x => x.Grupo == pGrupo && x.Empresa == pEmpresa && x.Sequencia == pSequencia && x.SequenciaRegistro == pSequenciaRegistro).FirstOrDefault();
        }

        /// <summary>
        /// The latest issue record (CancelamentoEnviado 2) of the document with this key; null when
        /// the document was never sent.
        /// </summary>
        public Model.LoteExportacaoEdiRegistro SelectChaveDocumento(int pGrupoDocumento, int pEmpresaDocumento, int pFilialDocumento, int pUnidadeDocumento, DateTime pDtEmissaoDocumento, int pDiferenciadorNumeroDocumento, int pSerieDocumento, int pNumeroSequenciaDocumento)
        {
            // Among rows matching all eight fields and CancelamentoEnviado 2, sorting by Sequencia
            // descending makes FirstOrDefault return the row with the highest Sequencia. For
            // example, rows with Sequencia 4 and 9 yield the 9 row. DtEmissaoDocumento is compared
            // by exact DateTime equality, so its time part must match too.
            return getWhere(x => x.GrupoDocumento == pGrupoDocumento && x.EmpresaDocumento == pEmpresaDocumento && x.FilialDocumento == pFilialDocumento && x.UnidadeDocumento == pUnidadeDocumento && x.DtEmissaoDocumento == pDtEmissaoDocumento && x.DiferenciadorNumeroDocumento == pDiferenciadorNumeroDocumento && x.SerieDocumento == pSerieDocumento && x.NumeroSequenciaDocumento == pNumeroSequenciaDocumento && x.CancelamentoEnviado == 2)
                .OrderByDescending(x => x.Sequencia).FirstOrDefault();
        }

        #endregion

        #region Insere, Altera, Deleta

        public Model.LoteExportacaoEdiRegistro Inserir(Model.LoteExportacaoEdiRegistro pLoteExportacaoEdiRegistro)
        {
            // The duplicate check filters on the four fields Buscar uses instead of get(key()), so
            // an existing row is one Buscar would also return for those values.
            Model.LoteExportacaoEdiRegistro retorno = getWhere(x => x.Grupo == pLoteExportacaoEdiRegistro.Grupo && x.Empresa == pLoteExportacaoEdiRegistro.Empresa && x.Sequencia == pLoteExportacaoEdiRegistro.Sequencia && x.SequenciaRegistro == pLoteExportacaoEdiRegistro.SequenciaRegistro).FirstOrDefault();
            if (retorno == null)
            {
                try
                {
                    retorno = insert(pLoteExportacaoEdiRegistro);
                    return retorno;
                }
                catch (Exception erro)
                {
                    // The result is null here, because insert threw before retorno was reassigned.
                    Logger.Logger.error(ToString(), erro); return retorno;
                }
            }
            else
            {
                Logger.Logger.debug(ToString(), "LoteExportacaoEdiRegistro :" + pLoteExportacaoEdiRegistro.keyToString() + " Já existe");
                // The stored row is returned unchanged, so repeated inserts of the same four
                // values write once.
                return retorno;
            }
        }

        public Boolean Alterar(Model.LoteExportacaoEdiRegistro pLoteExportacaoEdiRegistro)
        {
            // Unlike Inserir, this check goes through get(key()); update runs only when that finds
            // a row.
            if (get(pLoteExportacaoEdiRegistro.key()) != null)
            {
                try
                {
                    update(pLoteExportacaoEdiRegistro);
                    return true;
                }
                catch (Exception erro)
                {
                    Logger.Logger.error(ToString(), erro); return false;
                }
            }
            else
            {
                Logger.Logger.debug(ToString(), "LoteExportacaoEdiRegistro :" + pLoteExportacaoEdiRegistro.keyToString() + " Não Existe");
                return false;
            }
        }
        #endregion
    }
}
