/*
 * Repository for Model.Integracao.DocumentoIntegracao with key-based buscar, inserir, alterar and
 * deletar, plus two database function calls made through the inherited executaFuncao. Each of
 * those calls wraps a FuncaoSchema object built from its arguments and keeps only the first
 * returned row. It logs its argument list at debug level when the call succeeds. When the call
 * throws, it logs the error and returns null, so callers get null both when no row comes back and
 * when the call fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DAL.Base;
using DAL.Repositorio.Base;

namespace DAL.Repositorio.Integracao
{
    public class DocumentoIntegracao : Repositorio<Model.Integracao.DocumentoIntegracao>, IDisposable
    {
        public DocumentoIntegracao()
        {
        }

        public DocumentoIntegracao(ITransacao trx) : base(trx)
        {
        }

        public Model.Integracao.DocumentoIntegracao buscar(Model.Integracao.DocumentoIntegracao documento)
        {
            return get(documento.key()) as Model.Integracao.DocumentoIntegracao;
        }

        public List<Model.Integracao.DocumentoIntegracao> buscarTodos()
        {
            // Loads every row with no filter, so the list grows with the table.
            return getAll().ToList();
        }

        /// <summary>
        /// A null from get counts as absence. If the key exists, the stored row is returned and the
        /// input is discarded. If insert throws, the error is logged and null is returned.
        /// </summary>
        public Model.Integracao.DocumentoIntegracao inserir(Model.Integracao.DocumentoIntegracao documento)
        {
            Model.Integracao.DocumentoIntegracao _retorno = get(documento.key());

            if (_retorno == null)
            {
                try
                {
                    _retorno = insert(documento);
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return _retorno;
                }
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "Documento :" + documento.keyToString() + " Já existe");
                return _retorno;
            }
            return _retorno;
        }

        /// <summary>
        /// get is checked first, so an unknown key logs at debug level and returns false without
        /// calling update; update exceptions are logged as errors and also return false.
        /// </summary>
        public bool alterar(Model.Integracao.DocumentoIntegracao documento)
        {
            if (get(documento.key()) != null)
                try
                {
                    update(documento);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return false;
                }
            else
                Logger.Logger.debug(this.ToString(), "Documento :" + documento.keyToString() + " Não Existe");
            return false;
        }

        /// <summary>
        /// There is no existence check: delete is called directly, and only an exception turns the
        /// result into false.
        /// </summary>
        public bool deletar(Model.Integracao.DocumentoIntegracao documento)
        {
            try
            {
                delete(documento);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return false;
        }

        /// <summary>
        /// Retorna o objeto
        /// </summary>

        public Model.FuncaoSchema.Saida.DocumentoEletronicoExportarXml buscaXML(int tipoDocumento, string chaveAcesso, int finalidade)
        {

            // Stays null unless executaFuncao yields at least one row.
            Model.FuncaoSchema.Saida.DocumentoEletronicoExportarXml _retorno = null;
            StringBuilder parametros = new StringBuilder();

            // The log text is built before the call. For tipoDocumento 2, chaveAcesso ABC and
            // finalidade 1 it reads "tipoDocumento 2, chaveAcesso ABC, finalidade 1, ", including
            // the trailing separator.
            parametros.AppendFormat("tipoDocumento {0}, ", tipoDocumento);
            parametros.AppendFormat("chaveAcesso {0}, ", chaveAcesso);
            parametros.AppendFormat("finalidade {0}, ", finalidade);

            try
            {
                // FirstOrDefault drops any extra rows, and the debug line runs only if the call
                // did not throw.
                _retorno = executaFuncao<Model.FuncaoSchema.Saida.DocumentoEletronicoExportarXml>(new FuncaoSchema.DocumentoEletronicoExportarXml(tipoDocumento, chaveAcesso, finalidade)).FirstOrDefault();
                Logger.Logger.debug(this.ToString(), "Afretamento Calculado" + parametros.ToString());
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the method still returns, with null.
                Logger.Logger.error(this.ToString(), ex);
            }

            return _retorno;
        }


        /// <summary>
        /// Passes all fifteen arguments, in order, to FuncaoSchema.ConhecimentoImportarXml; the
        /// nullable CTRC fields and pnSequenciaAutomatica may be null.
        /// </summary>
        public Model.FuncaoSchema.Saida.ConhecimentoImportarXml importaXML(int pnGrupo, int pnEmpresa, int pnFilial, int pnUnidade, int pnCodigoUsuario, string pcChaveAcesso, bool pbIgnorarCriticas, bool pbUmCTePorNota, bool pbReutilizarNotas, int? pnCTRCFilial, int? pnCTRCUnidade, int? pnCTRCDiferenciadorNumero, int? pnCTRCSerie, int? pnCTRCNumero, int? pnSequenciaAutomatica)
        {
            Model.FuncaoSchema.Saida.ConhecimentoImportarXml _retorno = null;

            StringBuilder parametros = new StringBuilder();
            parametros.AppendFormat("pnGrupo {0}, ", pnGrupo);
            parametros.AppendFormat("pnEmpresa {0}, ", pnEmpresa);
            parametros.AppendFormat("pnFilial {0}, ", pnFilial);
            parametros.AppendFormat("pnUnidade {0}, ", pnUnidade);
            parametros.AppendFormat("pnCodigoUsuario {0}, ", pnCodigoUsuario);
            parametros.AppendFormat("pcChaveAcesso {0}, ", pcChaveAcesso);
            parametros.AppendFormat("pbIgnorarCriticas {0}, ", pbIgnorarCriticas);
            parametros.AppendFormat("pbUmCTePorNota {0}, ", pbUmCTePorNota);
            parametros.AppendFormat("pbReutilizarNotas {0}, ", pbReutilizarNotas);
            // A null int? formats as an empty string, so a null pnCTRCFilial appears as
            // "pnCTRCFilial , "; the bool arguments appear as True or False.
            parametros.AppendFormat("pnCTRCFilial {0}, ", pnCTRCFilial);
            parametros.AppendFormat("pnCTRCUnidade {0}, ", pnCTRCUnidade);
            parametros.AppendFormat("pnCTRCDiferenciadorNumero {0}, ", pnCTRCDiferenciadorNumero);
            parametros.AppendFormat("pnCTRCSerie {0}, ", pnCTRCSerie);
            parametros.AppendFormat("pnCTRCNumero {0}, ", pnCTRCNumero);
            parametros.AppendFormat("pnSequenciaAutomatica {0}, ", pnSequenciaAutomatica);

            try
            {
                // Follows the same shape as buscaXML: first row or null, a debug log only on
                // success, and exceptions logged and then swallowed.
                _retorno = executaFuncao<Model.FuncaoSchema.Saida.ConhecimentoImportarXml>(new FuncaoSchema.ConhecimentoImportarXml(pnGrupo, pnEmpresa, pnFilial, pnUnidade, pnCodigoUsuario, pcChaveAcesso, pbIgnorarCriticas, pbUmCTePorNota, pbReutilizarNotas, pnCTRCFilial, pnCTRCUnidade, pnCTRCDiferenciadorNumero, pnCTRCSerie, pnCTRCNumero, pnSequenciaAutomatica)).FirstOrDefault();
                Logger.Logger.debug(this.ToString(), "Afretamento Calculado" + parametros.ToString());
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return _retorno;
        }
    }
}
