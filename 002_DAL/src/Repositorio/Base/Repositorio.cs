using Logger;
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;


using DAL.Base;

using DAL.Repositorio;
using DAL.Repositorio.FuncaoSchema;
using Npgsql;
using System.Data.Entity.Core.Objects;

namespace DAL.Repositorio.Base
{
    /// <summary>
    /// Generic Entity Framework repository over one ITransacao. Every read and write ends in
    /// autoCommit, so each call saves all changes pending in the shared context, not only its own.
    /// </summary>
    public abstract class Repositorio<TEntity> : IDisposable, IRepositorio<TEntity> where TEntity : class
    {
        public ITransacao trx;

        /// <summary>
        /// Joins an existing transaction. Dispose disposes trx, so disposing this repository also
        /// disposes the shared transaction for everyone using it.
        /// </summary>
        public Repositorio(ITransacao transacao)
        {
            this.trx = transacao;
        }

        public Repositorio()
        {
            this.trx = new Transacao();
        }

        /// <summary>
        /// Find returns an already tracked entity without querying. Key values must follow the
        /// primary key column order.
        /// </summary>
        public TEntity get(params object[] key)
        {
            TEntity entity = this.trx.getContext().Set<TEntity>().Find(key);
            this.autoCommit();
            return entity;
        }

        public IQueryable<TEntity> getAll()
        {
            // The query is deferred, so autoCommit runs before any row is read.
            IQueryable<TEntity> prop = (from x in this.trx.getContext().Set<TEntity>() select x).AsQueryable();
            this.autoCommit();
            return prop;
        }

        /// <summary>
        /// Execution is deferred until the caller enumerates. The catch blocks below only see
        /// errors raised while the query is built or while autoCommit saves.
        /// </summary>
        public IQueryable<TEntity> getWhere(Expression<Func<TEntity, bool>> predicate)
        {
            try
            {
                IQueryable<TEntity> prop = (from prd in this.trx.getContext().Set<TEntity>().Where<TEntity>(predicate) select prd).AsQueryable();
                this.autoCommit();
                return prop;
            }
            catch (DbUpdateException db)
            {
                Logger.Logger.error(ToString(), db);
				var formatedException = new FormattedDbUpdateException(db).Message.ToString();
				throw db;
            }
           
            catch (Exception e)
            {
                Logger.Logger.error(ToString(), e);
                throw e;
            }

        }

        /// <summary>
        /// Reload overwrites the entity's current values with the database values, discarding
        /// unsaved edits on it.
        /// </summary>
        public TEntity reload(TEntity predicate)
        {
            try
            {
                this.trx.getContext().Entry<TEntity>(predicate).Reload();
                this.autoCommit();


                return predicate;
            }
            catch (DbUpdateException db)
            {
                Logger.Logger.error(ToString(), db);
				var formatedException = new FormattedDbUpdateException(db).Message.ToString();
				throw db;
            }

            catch (Exception e)
            {
                Logger.Logger.error(ToString(), e);
                throw e;
            }
        }

        public int getMax(Expression<Func<TEntity, int>> predicate)
        {
            // DefaultIfEmpty(0) makes an empty table give 0 instead of throwing. For example, no
            // rows give 0, and values 3 and 7 give 7.
            int result = (from prd in this.trx.getContext().Set<TEntity>().Select(predicate).DefaultIfEmpty(0) select prd).Max();
            this.autoCommit();

            return result;
        }

        /// <summary>
        /// The predicate is used as a sort key, not a filter, so every row is returned.
        /// </summary>
        public IQueryable<TEntity> getOrderBy(Expression<Func<TEntity, bool>> predicate)
        {
            IQueryable<TEntity> prop = (from prd in this.trx.getContext().Set<TEntity>().OrderBy(predicate) select prd).AsQueryable();
            this.autoCommit();

            return prop;
        }

        /// <summary>
        /// DbSet.Add returns the same instance it was given. The row is saved before this method
        /// returns.
        /// </summary>
        public TEntity insert(TEntity obj)
        {
            TEntity result = this.trx.getContext().Set<TEntity>().Add(obj);
            this.autoCommit();
            salvaAlteracao("insert", obj);
            return result;
        }

        /// <summary>
        /// Marks as modified only the properties whose current value differs from the original, so
        /// only changed columns are written. Any exception, including one from the save, falls back
        /// to updateAll, which writes every column.
        /// </summary>
        public void update(TEntity obj)
        {
            try
            {
                DbEntityEntry<TEntity> oldValue = this.trx.getContext().Entry<TEntity>(obj);

                foreach (string propName in oldValue.OriginalValues.PropertyNames)
                {
                    var old = oldValue.OriginalValues.GetValue<object>(propName);
                    var current = oldValue.CurrentValues.GetValue<object>(propName);
                    // The two checks together count both null to value and value to null as a
                    // change, without calling Equals on null.
                    if (old != null && !old.Equals(current))
                    {
                        oldValue.Property(propName).IsModified = true;
                    }
                    else
                    {
                        if (current != null && !current.Equals(old))
                        {
                            oldValue.Property(propName).IsModified = true;
                        }
                    }
                }

                this.autoCommit();
                salvaAlteracao("update", obj);
            }
            catch (Exception e)
            {
                Logger.Logger.debug(ToString(), e);
                this.updateAll(obj);
            }

        }

        public void updateAll(TEntity obj)
        {
            //quando o contexto ja carregou outra instancia com a mesma chave, copia os valores para ela
            ObjectContext objectContext = ((IObjectContextAdapter)this.trx.getContext()).ObjectContext;
            // CreateEntityKey needs the qualified name "Container.Set", so both parts are joined
            // with a dot.
            System.Data.Entity.Core.Metadata.Edm.EntitySet entitySet = objectContext.CreateObjectSet<TEntity>().EntitySet;
            ObjectStateEntry carregado;
            if (this.trx.getContext().Entry<TEntity>(obj).State == EntityState.Detached
                && objectContext.ObjectStateManager.TryGetObjectStateEntry(objectContext.CreateEntityKey(entitySet.EntityContainer.Name + "." + entitySet.Name, obj), out carregado))
                carregado.ApplyCurrentValues(obj);
            else
                this.trx.getContext().Entry<TEntity>(obj).State = EntityState.Modified;
            this.autoCommit();
            salvaAlteracao("update", obj);
        }

        /// <summary>
        /// Only the named columns are marked as modified. Each name must be a property of TEntity,
        /// or Property throws.
        /// </summary>
        public void update(TEntity obj, params string[] columns)
        {
            foreach (String column in columns)
            {
                this.trx.getContext().Entry<TEntity>(obj).Property(column).IsModified = true;
            }
            this.autoCommit();
            salvaAlteracao("update", obj);

        }

        public void delete(TEntity obj)
        {

            this.trx.getContext().Set<TEntity>().Remove(obj);
            this.autoCommit();
            salvaAlteracao("delete", obj);
        }

        /// <summary>
        /// Matches are loaded first. Each delete then saves on its own, so a failure partway leaves
        /// the earlier rows already deleted.
        /// </summary>
        public void delete(Expression<Func<TEntity, bool>> predicate)
        {
            (from prd in this.trx.getContext().Set<TEntity>().Where<TEntity>(predicate)
             select prd).ToList<TEntity>().ForEach(del => delete(del));
            this.autoCommit();
        }

        private void salvaAlteracao(string metodo, TEntity obj)
        {
        }

        public List<T> executaFuncao<T>(DAL.Repositorio.FuncaoSchema.Funcao funcao) 
        {
            return executaFuncaoRetorno<T>(funcao);
        }

        public List<T> executaFuncaoRetorno<T>(DAL.Repositorio.FuncaoSchema.Funcao funcao)
        {
            Int32 i = 0;

            // The array is sized by the parameter count so that sp[i] matches @p{i}.
            Npgsql.NpgsqlParameter[] sp = new Npgsql.NpgsqlParameter[funcao.parametros.Count()]; ;
            String str = String.Empty;
            String nome = String.Empty;
            foreach (object obj in funcao.parametros)
            {
                nome = "@p" + i.ToString();
                if (str != String.Empty)
                {
                    str += ", ";
                }

                NpgsqlParameter sqlParameter = null;

                // The parameter name has no "@", yet it binds to @p{i} in the text.
                sqlParameter = new NpgsqlParameter("p" + i.ToString(), obj == null ? (object)System.DBNull.Value : obj);

                sp[i] = sqlParameter;
                str += nome;

                i++;
            }


            //devido parametros do NPGSQL organizar sequencial quando nao encontra o nome da variavel no sql
            //foi adiconado um prefixo ex.: @p onde foi definido um seq. dos parametros para solucionar.

            //argumento de tipo se usado necessita da chamado da funcao com os parametros por ();
            StringBuilder str2 = new StringBuilder();
            if (funcao.tipoParametro == DAL.Repositorio.FuncaoSchema.tipoParametro.Type)
            {
                // Builds, for example, "select * from f ((@p0, @p1)) ", which passes a single row
                // value instead of two separate arguments.
                str2.AppendFormat("select * from {0} (({1})) ", funcao.nome, str);
            }
            else
            {
                str2.AppendFormat("select * from {0} ({1}) ", funcao.nome, str);
            }
            if (funcao.campoRetorno != null)
            {
                // Produces, for example, "select * from f (@p0)  AS ret", which names the returned
                // column for mapping into T.
                str2.AppendFormat(" AS {0}", funcao.campoRetorno);
            }
            // SqlQuery maps result columns to T by name, or reads the single column when T is a
            // primitive.
            List<T> lst = this.trx.getContext().Database.SqlQuery<T>(str2.ToString(), sp).ToList();
            this.autoCommit();


            return lst;

        }

        public List<T> executaSQL<T>(String str)
        {
            return executaSQL<T>(str, null);
        }

        /// <summary>
        /// A null parametro runs the text with no parameters.
        /// </summary>
        public List<T> executaSQL<T>(String str, object[] parametro)
        {
            //cada {0}, {1}.. do texto vira o parametro @p0, @p1.. com o valor correspondente
            List<T> list = this.trx.getContext().Database.SqlQuery<T>(str, parametro ?? new object[0]).ToList<T>();
            this.autoCommit();
            return list;
        }


        public void executaSemRetornoSQL(string str)
        {
            executaSemRetornoSQL(str, null);
        }

        public void executaSemRetornoSQL(string str, object[] parametro)
        {
            //cada {0}, {1}.. do texto vira o parametro @p0, @p1.. com o valor correspondente
            this.trx.getContext().Database.ExecuteSqlCommand(str, parametro ?? new object[0]);
            this.autoCommit();
        }

        /// <summary>
        /// Metodo para realizar uma consulta dinamica no banco de dados, para trazer queries pré definidos isolados
        /// </summary>
        /// <param name="query">Query a ser executada</param>
        /// <param name="parametros">Parametros da Query. Cada parametro deverá estar na Query embutido com o prefixo @PARAMETRO</param>
        /// <returns></returns>
        /// <remarks>
        ///  	Caso uma query seja executada da seguinte forma:
        ///  	<code>public dynamic ObterDadosViagemOrigemDestino(string placa)
        ///  	{
        ///  	    var query =
        ///  	@"SELECT a.id_nopt as origemno,h.id_nopt as destinono,d.visu_operacional FROM cte.viagem d
        ///  	LEFT JOIN cte.tipopercurso e on e.id_tppc=d.id_tppc
        ///  	LEFT JOIN operacional.opevig f on f.id_vigm=d.id_vigm
        ///  	LEFT JOIN cadastro.veiculo g on g.id_veic=f.id_veic 
        ///  	LEFT JOIN cadastro.nop a on a.id_nop=d.id_percorigem
        ///  	LEFT JOIN cadastro.nop h on h.id_nop=d.id_percdestino
        ///  	WHERE REPLACE(g.pc_placa, '-', '') = @PLACA";
        ///  	
        ///  	dynamic data = _trx.dynamicListFromSql(query, new Dictionary[string, dynamic] { { "@PLACA", placa }});
        ///  	Console.WriteLine(data.origemno);
        ///  	Console.WriteLine(data.destinono);
        ///  }</code>
        ///  	
        ///  </remarks>
        public IEnumerable<IDictionary<string, dynamic>> dynamicListFromSql(string query, Dictionary<string, dynamic> parametros)
        {
            // Uses the context's own connection and opens it if needed, but never closes it.
            // Because this is an iterator, nothing runs until it is enumerated, and the reader
            // stays open until enumeration ends.
            using (var cmd = this.trx.getContext().Database.Connection.CreateCommand())
            {
                cmd.CommandText = query;

                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();

                // parametros must not be null. Each key must match its placeholder in the query,
                // including the "@", for example "@PLACA".
                foreach (var param in parametros)
                {
                    var dbParameter = cmd.CreateParameter();
                    dbParameter.ParameterName = param.Key;
                    dbParameter.Value = param.Value;
                    cmd.Parameters.Add(dbParameter);
                }

                using (var dataReader = cmd.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // A query that returns two columns with the same name makes Add throw on
                        // the second one.
                        IDictionary<string, dynamic> dataRow = new ExpandoObject();
                        for (var fieldCount = 0; fieldCount < dataReader.FieldCount; fieldCount++)
                            dataRow.Add(dataReader.GetName(fieldCount), dataReader[fieldCount]);
                        yield return dataRow;
                    }
                }
            }
        }

        /// <summary>
        /// Metodo para realizar uma consulta dinamica no banco de dados, para trazer queries pré definidos isolados retornando as colunas que ele localizar da query
        /// </summary>
        /// <param name="query">Query a ser executada</param>
        /// <returns></returns>
        /// <remarks>
        ///  	Caso uma query seja executada da seguinte forma:
        ///  	<code>public dynamic ObterDadosViagemOrigemDestino(string placa)
        ///  	{
        ///  	    var query =
        ///  	@"SELECT a.id_nopt as origemno,h.id_nopt as destinono,d.visu_operacional FROM cte.viagem d
        ///  	LEFT JOIN cte.tipopercurso e on e.id_tppc=d.id_tppc
        ///  	LEFT JOIN operacional.opevig f on f.id_vigm=d.id_vigm
        ///  	LEFT JOIN cadastro.veiculo g on g.id_veic=f.id_veic 
        ///  	LEFT JOIN cadastro.nop a on a.id_nop=d.id_percorigem
        ///  	LEFT JOIN cadastro.nop h on h.id_nop=d.id_percdestino";
        ///  	
        ///  	List[string] colunas = _trx.dynamicListColumnFromSql(query);
        ///  	//Retorna as colunas ["origemno" , "destinono", "visu_operacional"];
        ///  }</code>
        ///  	
        ///  </remarks>
        public List<string> dynamicListColumnFromSql(string query)
        {
            List<string> coluns = new List<string>();
            using (var cmd = this.trx.getContext().Database.Connection.CreateCommand())
            {
                cmd.CommandText = query;

                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();

                // Only the reader's column metadata is read, and no row is fetched.
                using (var dataReader = cmd.ExecuteReader())
                {
                    for (var fieldCount = 0; fieldCount < dataReader.FieldCount; fieldCount++)
                        coluns.Add(dataReader.GetName(fieldCount));
                    return coluns;
                }
            }
        }

        /// <summary>
        /// Runs after every repository call. It saves only when a context exists.
        /// </summary>
        private void autoCommit()
        {
            if (this.trx.getContext() != null)
            {
                this.trx.saveChange();
            }
        }

        /// <summary>
        /// The transaction is disposed first, and then the context is disposed if it is still
        /// reachable.
        /// </summary>
        public void Dispose()
        {
            if (this.trx != null)
            {
                this.trx.Dispose();
            }

            if (this.trx != null && this.trx.getContext() != null)
            {
                ((IDisposable)this.trx.getContext()).Dispose();
            }
        }
    }
}
