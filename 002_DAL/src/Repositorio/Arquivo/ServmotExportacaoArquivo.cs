/*
 * Persists ServmotExportacaoArquivo rows and records the result of a send attempt for a document:
 * request and response JSON, status code and text. gravaRetornoProcessamento opens its own
 * Transacao and loads the row by the document id through a second repository bound to that
 * transaction. It then stamps the result and retry count and commits; the instance it is called on
 * only supplies the log name. The remaining methods are the usual key lookup, full listing and
 * existence-checked insert, update and delete.
 */
using DAL.Repositorio.Base;
using Logger;
using Model.Arquivo;
using Model.FuncaoSchema.Saida;
using System;
using System.Data.Entity.Validation;
using System.Linq;

namespace DAL.Repositorio.Arquivo
{
    public class ServmotExportacaoArquivo : Repositorio<Model.Arquivo.ServmotExportacaoArquivo>, IDisposable
    {
        public ServmotExportacaoArquivo() : base() { }
        public ServmotExportacaoArquivo(ITransacao trx) : base(trx) { }


        /// <summary>
        /// Runs in a fresh transaction that is committed here, independent of any transaction this
        /// repository was built with. Each call sets situacao to 2, overwrites the send fields with
        /// the given values and DateTime.Now, and adds one to numerotentativaEnvio, so three calls
        /// raise the count by three.
        /// </summary>
        public void gravaRetornoProcessamento( ServmotBuscaDocumentos documento, int codigoRetorno, string descricaoRetorno,
            long idArquivoServmot, string jsonEnvio, string jsonRetorno )
        {
            using ( ITransacao trx = new Transacao().begin() )
            {
                try
                {
                    ServmotExportacaoArquivo repServmotExportacaoArquivo = new ServmotExportacaoArquivo(trx);
                    // documento.id is used as the key of the ServmotExportacaoArquivo row, so both
                    // must share ids. If get finds nothing, the assignments below throw and land
                    // in the general catch.
                    Model.Arquivo.ServmotExportacaoArquivo servmotExportacaoArquivo = repServmotExportacaoArquivo.get(documento.id);

                    servmotExportacaoArquivo.idArquivoServmot = idArquivoServmot;
                    servmotExportacaoArquivo.situacao = 2;
                    servmotExportacaoArquivo.jsonEnvio = jsonEnvio;
                    servmotExportacaoArquivo.dtRespostaEnvio = DateTime.Now;
                    servmotExportacaoArquivo.codigoStatusEnvio = codigoRetorno;
                    servmotExportacaoArquivo.descricaoStatusEnvio = descricaoRetorno;
                    servmotExportacaoArquivo.jsonRetornoEnvio = jsonRetorno;
                    servmotExportacaoArquivo.numerotentativaEnvio = servmotExportacaoArquivo.numerotentativaEnvio + 1;

                    repServmotExportacaoArquivo.update(servmotExportacaoArquivo);

                    trx.commit();
                }
                catch ( DbEntityValidationException valEx )
                {
                    Exception realEx = valEx;
                    foreach ( var validationErrors in valEx.EntityValidationErrors )
                    {
                        foreach ( var validationError in validationErrors.ValidationErrors )
                        {
                            realEx = new InvalidOperationException(string.Format("{0}:{1}", validationErrors.Entry.Entity.ToString(),
                                                                                           validationError.ErrorMessage), realEx);
                        }
                    }
                    throw realEx;
                }
                catch ( Exception ex )
                {
                    trx.rollback();
                    Logger.Logger.error(this.ToString(), ex);
                }
            }
        }


        /// <summary>
        /// Looks the row up by the argument's key; the result is null when no row matches.
        /// </summary>
        public Model.Arquivo.ServmotExportacaoArquivo buscar( Model.Arquivo.ServmotExportacaoArquivo servmotExportacaoArquivo )
        {
            return this.get(servmotExportacaoArquivo.key());
        }


        public System.Collections.Generic.List<Model.Arquivo.ServmotExportacaoArquivo> buscarTodos()
        {
            return getAll().ToList();
        }

        /// <summary>
        /// An existing key returns the stored row instead of inserting; null means insert threw.
        /// </summary>
        public Model.Arquivo.ServmotExportacaoArquivo inserir( Model.Arquivo.ServmotExportacaoArquivo servmotExportacaoArquivo )
        {
            Model.Arquivo.ServmotExportacaoArquivo arquivoLocal = get(servmotExportacaoArquivo.key());
            if ( arquivoLocal == null )
            {
                try
                {
                    return insert(servmotExportacaoArquivo);
                }
                catch ( Exception ex )
                {
                    Logger.Logger.error(this.ToString(), ex);
                }
                return null;
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "ServmotExportacaoArquivo :" + servmotExportacaoArquivo.keyToString() + " Já existe");
                return arquivoLocal;
            }
        }

        /// <summary>
        /// True only when the key exists and update succeeds; otherwise false after a log entry.
        /// </summary>
        public bool alterar( Model.Arquivo.ServmotExportacaoArquivo servmotExportacaoArquivo )
        {
            if ( get(servmotExportacaoArquivo.key()) != null )
            {
                try
                {
                    update(servmotExportacaoArquivo);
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
                Logger.Logger.debug(this.ToString(), "ServmotExportacaoArquivo :" + servmotExportacaoArquivo.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// No existence check; exceptions become false after logging.
        /// </summary>
        public bool deletar( Model.Arquivo.ServmotExportacaoArquivo servmotExportacaoArquivo )
        {
            try
            {
                delete(servmotExportacaoArquivo);
                return true;
            }
            catch ( Exception ex )
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return false;
        }
    }
}
