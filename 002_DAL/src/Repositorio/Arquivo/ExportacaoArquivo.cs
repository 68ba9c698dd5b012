/*
 * Persists ExportacaoArquivo rows on top of Repositorio, mixing raw SQL paging, schema-function
 * calls and key-based writes. Each exportacaoArquivoBuscaRegistro and
 * ExportacaoArquivoBuscaRegistroTipoEnvio overload builds a DAL.Repositorio.FuncaoSchema request
 * object and lets executaFuncao map the result rows to the matching output type. buscar pages
 * through the table with an id cursor. Unlike the sibling repositories, inserir throws when the
 * key already exists.
 */
using DAL.Repositorio.Base;
using Logger;
using Model.Arquivo;
using Model.FuncaoSchema.Saida;
using System;
using System.Collections.Generic;
using System.Text;

namespace DAL.Repositorio.Arquivo
{
    public class ExportacaoArquivo : Repositorio<Model.Arquivo.ExportacaoArquivo>, IDisposable
    {
        public ExportacaoArquivo() : base() { }
        public ExportacaoArquivo(ITransacao trx) : base(trx) { }

        
        /// <summary>
        /// Same function as the parameterless overload, but its request object is built with an id.
        /// </summary>
        public List<ExportacaoArquivoBuscaRegistro> exportacaoArquivoBuscaRegistro(long id)
        {
            return this.executaFuncao<ExportacaoArquivoBuscaRegistro>(new DAL.Repositorio.FuncaoSchema.ExportacaoArquivoBuscaRegistro(id));
        }
        public List<ExportacaoArquivoBuscaRegistro> exportacaoArquivoBuscaRegistro()
        {
            return this.executaFuncao<ExportacaoArquivoBuscaRegistro>(new DAL.Repositorio.FuncaoSchema.ExportacaoArquivoBuscaRegistro());
        }

        public List<ExportacaoArquivoBuscaRegistroTipoEnvio> ExportacaoArquivoBuscaRegistroTipoEnvio(long id)
        {
            return this.executaFuncao<ExportacaoArquivoBuscaRegistroTipoEnvio>(new DAL.Repositorio.FuncaoSchema.ExportacaoArquivoBuscaRegistroTipoEnvio(id));            
        }    

        /// <summary>
        /// The three arguments go into the request object in the order received.
        /// </summary>
        public List<ExportacaoArquivoBuscaRegistroTipoEnvio> ExportacaoArquivoBuscaRegistroTipoEnvio(long apartIRdoid, long idespeCifico, Model.TipoExportacao tipoEnvio)
        {            
            return this.executaFuncao<ExportacaoArquivoBuscaRegistroTipoEnvio>(new DAL.Repositorio.FuncaoSchema.ExportacaoArquivoBuscaRegistroTipoEnvio(apartIRdoid, idespeCifico ,tipoEnvio));
        }    

        /// <summary>
        /// Starts from the first page: an id of 0 skips the id filter.
        /// </summary>
        public List<Model.Arquivo.ExportacaoArquivo> buscar()
        {
            return buscar(0);
        }

        /// <summary>
        /// Keyset paging: rows come ordered by id, at most 1000 per call, and only those with an id
        /// above the argument. For example, buscar(0) returns the 1000 lowest qualifying ids.
        /// Passing the last id of that batch returns the next batch, and an empty list means the
        /// scan is finished.
        /// </summary>
        public List<Model.Arquivo.ExportacaoArquivo> buscar( long id )
        {
            StringBuilder sql = new StringBuilder();

            sql.Append(" SELECT ");
            sql.Append(" * ");
            sql.Append(" FROM arquivo.exportacaoarquivo ");
            // Rows whose situacao is 2, 3 or 5, or whose bloqueado is 1, are never returned,
            // whatever id is passed.
            sql.Append(" WHERE arquivo.exportacaoarquivo.situacao != 2 ");
            sql.Append(" AND arquivo.exportacaoarquivo.situacao != 3 ");
            sql.Append(" AND arquivo.exportacaoarquivo.situacao != 5 ");
            sql.Append(" AND arquivo.exportacaoarquivo.bloqueado != 1 ");

            // Zero or a negative id leaves the cursor off, so the query starts at the lowest
            // qualifying id.
            if ( id > 0 )
            {
                // Strictly greater, so the row whose id was passed (the last of the previous
                // batch) is not returned again.
                sql.AppendFormat(" AND arquivo.exportacaoarquivo.id > {0} ", id);
            }

            sql.Append(" ORDER BY id ");
            sql.Append(" LIMIT 1000 ");

            return this.executaSQL<Model.Arquivo.ExportacaoArquivo>(sql.ToString());
        }

        /// <summary>
        /// Unlike the other repositories here, an existing key is an error: it is logged at debug
        /// level and then thrown. A failing insert is logged and yields null.
        /// </summary>
        public Model.Arquivo.ExportacaoArquivo inserir( Model.Arquivo.ExportacaoArquivo exportacaoArquivo )
        {
            Model.Arquivo.ExportacaoArquivo relatorioLocal = get(exportacaoArquivo.key());
            if ( relatorioLocal == null )
            {
                try
                {
                    return insert(exportacaoArquivo);
                }
                catch ( Exception ex )
                {
                    Logger.Logger.error(this.ToString(), ex);
                }
                return null;
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "ExportacaoArquivo :" + exportacaoArquivo.keyToString() + " Já existe");
                throw new Exception("ExportacaoArquivo :" + exportacaoArquivo.keyToString() + " Já existe");
            }
        }

        /// <summary>
        /// Returns true only when the key exists and update did not throw; both failure paths log
        /// and return false.
        /// </summary>
        public bool alterar( Model.Arquivo.ExportacaoArquivo exportacaoArquivo )
        {
            if ( get(exportacaoArquivo.key()) != null )
            {
                try
                {
                    update(exportacaoArquivo);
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
                Logger.Logger.debug(this.ToString(), "ExportacaoArquivo :" + exportacaoArquivo.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// No existence check; any exception from delete is logged and reported as false.
        /// </summary>
        public bool deletar( Model.Arquivo.ExportacaoArquivo exportacaoArquivo )
        {
            try
            {
                delete(exportacaoArquivo);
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
