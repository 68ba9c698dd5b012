/*
 * Persists RelatorioUpload rows, several of which can point to one report through idRelatorio_id.
 * buscaUltimaVersao picks the upload with the highest id for a given report. inserir, alterar and
 * deletar follow the same pattern of existence check, then write, with logged failures turned into
 * null or false.
 */
using DAL.Repositorio.Base;
using Logger;
using Model.Arquivo;
using System;
using System.Linq;

namespace DAL.Repositorio.Arquivo
{
    public class RelatorioUpload : Repositorio<Model.Arquivo.RelatorioUpload>, IDisposable
    {
        public RelatorioUpload() : base() { }
        public RelatorioUpload(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Uses two queries: first the largest id among the report's uploads, then the row with
        /// that id. With uploads 4, 9 and 12 for the report, the result is row 12. A report with no
        /// uploads makes Max throw on the empty set; that is logged and null is returned.
        /// </summary>
        public Model.Arquivo.RelatorioUpload buscaUltimaVersao(long idRelatorio)
        {
            Model.Arquivo.RelatorioUpload relUpParam = null;
            try
            {
                long idUltimaVersao = getWhere(x => x.idRelatorio_id == idRelatorio).Max(x => x.id);
                relUpParam = getWhere(x => x.id == idUltimaVersao).FirstOrDefault();

            }
            catch ( Exception ex )
            {

                Logger.Logger.error(this.ToString(), ex);
                return relUpParam;
            }

            return relUpParam;
        }

        /// <summary>
        /// Returns the stored row when the key already exists, and null only when insert threw.
        /// </summary>
        public Model.Arquivo.RelatorioUpload inserir( Model.Arquivo.RelatorioUpload relatorioUpload )
        {
            Model.Arquivo.RelatorioUpload relatorioUploadLocal = get(relatorioUpload.key());
            if ( relatorioUploadLocal == null )
            {
                try
                {
                    return insert(relatorioUpload);
                }
                catch ( Exception ex )
                {
                    Logger.Logger.error(this.ToString(), ex);
                }
                return null;
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "RelatorioUpload :" + relatorioUpload.keyToString() + " Já existe");
                return relatorioUploadLocal;
            }
        }

        /// <summary>
        /// A missing key and a failed update both give false, logged at debug and error level
        /// respectively.
        /// </summary>
        public bool alterar( Model.Arquivo.RelatorioUpload relatorioUpload )
        {
            if ( get(relatorioUpload.key()) != null )
            {
                try
                {
                    update(relatorioUpload);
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
                Logger.Logger.debug(this.ToString(), "RelatorioUpload :" + relatorioUpload.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// Exceptions from delete are logged and turned into false.
        /// </summary>
        public bool deletar( Model.Arquivo.RelatorioUpload relatorioUpload )
        {
            try
            {
                delete(relatorioUpload);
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
