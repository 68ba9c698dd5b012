/*
 * Repository for Model.Integracao.XmlImportacaoNfse. It combines the key-based Repositorio<T>
 * operations with two raw SQL calls made through trx.getContext().Database. nextId reads the next
 * value of the integracao.xmlimportacaonfse_seq sequence. ImportarXml passes an id to
 * ixlanor.fnc_importaNFSeXml. Unlike the insert, update and delete wrappers, the two SQL methods
 * catch nothing, so their exceptions reach the caller.
 */
using System;
using System.Linq;
using DAL.Base;
using DAL.Repositorio.Base;

namespace DAL.Repositorio.Integracao
{
    public class XmlImportacaoNfse : Repositorio<Model.Integracao.XmlImportacaoNfse>, IDisposable
    {
        public XmlImportacaoNfse()
        {
        }

        public XmlImportacaoNfse(ITransacao trx) : base(trx)
        {
        }

        public Model.Integracao.XmlImportacaoNfse buscar(Model.Integracao.XmlImportacaoNfse xmlImportacaoNfse)
        {
            return get(xmlImportacaoNfse.key()) as Model.Integracao.XmlImportacaoNfse;
        }

        /// <summary>
        /// nextval advances the sequence on every call, even if the id is never used, so gaps in
        /// the ids are expected. FirstOrDefault would give 0 if no row came back.
        /// </summary>
        public long nextId()
        {
            const string strSql = @"SELECT * FROM nextval('integracao.xmlimportacaonfse_seq') AS id";

            return trx.getContext().Database.SqlQuery<long>(strSql).FirstOrDefault();
        }

        public void ImportarXml(long id)
        {
            const string strSql = @"SELECT * from ixlanor.fnc_importaNFSeXml(@p0)";

            trx.getContext().Database.ExecuteSqlCommand(strSql, id);
        }

        /// <summary>
        /// The existing row is returned when the key is found, the inserted row otherwise, and null
        /// when insert throws.
        /// </summary>
        public Model.Integracao.XmlImportacaoNfse inserir(Model.Integracao.XmlImportacaoNfse xmlImportacaoNfse)
        {
            Model.Integracao.XmlImportacaoNfse _retorno = get(xmlImportacaoNfse.key());

            if (_retorno == null)
            {
                try
                {
                    _retorno = insert(xmlImportacaoNfse);
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return _retorno;
                }
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "XmlImportacaoNfse :" + xmlImportacaoNfse.keyToString() + " Já existe");
                return _retorno;
            }
            return _retorno;
        }

        /// <summary>
        /// Returns true only for an existing key whose update does not throw.
        /// </summary>
        public bool alterar(Model.Integracao.XmlImportacaoNfse xmlImportacaoNfse)
        {
            if (get(xmlImportacaoNfse.key()) != null)
                try
                {
                    update(xmlImportacaoNfse);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return false;
                }
            else
                Logger.Logger.debug(this.ToString(), "XmlImportacaoNfse :" + xmlImportacaoNfse.keyToString() + " Não Existe");
            return false;
        }

        /// <summary>
        /// No prior get; the result is false only when delete throws.
        /// </summary>
        public bool deletar(Model.Integracao.XmlImportacaoNfse xmlImportacaoNfse)
        {
            try
            {
                delete(xmlImportacaoNfse);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return false;
        }
    }
}
