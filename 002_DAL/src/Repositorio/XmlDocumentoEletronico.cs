/*
 * Repository for XmlDocumentoEletronico rows on Repositorio, optionally sharing an ITransacao.
 * inserir first fills in sequencia from a database sequence scoped by Grupo, Empresa and Filial
 * when the caller left it at 0. It then applies the same key check and insert wrapper used by
 * alterar and deletar, which log failures instead of throwing. CancelaXml finds a document by
 * ChaveAcesso, records its cancellation data and writes it back directly, so its exceptions reach
 * the caller.
 */
using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Repositorio.FuncaoSchema;

namespace DAL.Repositorio
{
    public class XmlDocumentoEletronico : Repositorio<Model.XmlDocumentoEletronico>, IDisposable
    {
        public XmlDocumentoEletronico() : base() { }
        public XmlDocumentoEletronico(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Uses the argument's key() only.
        /// </summary>
        public Model.XmlDocumentoEletronico buscar(Model.XmlDocumentoEletronico xmlDocumentoEletronico)
        {
            return get(xmlDocumentoEletronico.key());
        }
		
        /// <summary>
        /// Materialises the whole table as a list.
        /// </summary>
        public List<Model.XmlDocumentoEletronico> buscarTodos()
        {
            return getAll().ToList();
        }

        public Model.XmlDocumentoEletronico inserir(Model.XmlDocumentoEletronico xmlDocumentoEletronico)
        {
            // A sequencia of 0 is treated as unassigned and replaced, which mutates the caller's
            // object. This happens before key() is built, so the lookup and the insert use the
            // final value. A non-zero sequencia is kept as given.
            if (xmlDocumentoEletronico.sequencia == 0)
            {
                // Grupo, Empresa and Filial are cast to int so each group, company and branch
                // combination draws from its own numbering.
                xmlDocumentoEletronico.sequencia = executaFuncao<int>(new Sequence("xmldocumentoeletronico", (int)xmlDocumentoEletronico.Grupo, (int)xmlDocumentoEletronico.Empresa, (int)xmlDocumentoEletronico.Filial)).FirstOrDefault();
            }

            // If a row with this key is already stored it is returned and nothing is inserted.
            Model.XmlDocumentoEletronico retorno = get(xmlDocumentoEletronico.key());
            if (retorno != null)
            {
                Logger.Logger.debug(this.ToString(), "XmlDocumentoEletronico :" + xmlDocumentoEletronico.keyToString() + " Já existe");
                return retorno;
            }
            try
            {
                retorno = insert(xmlDocumentoEletronico);
                return retorno;
            }
            catch (Exception e)
            {
                // Here retorno is null from the lookup, so a failed insert returns null, although
                // sequencia may already have been assigned.
                Logger.Logger.error(this.ToString(), e);
                return retorno;
            }
        }

        /// <summary>
        /// true only after a successful update of an existing key; a missing key or an update
        /// exception gives false.
        /// </summary>
        public bool alterar(Model.XmlDocumentoEletronico xmlDocumentoEletronico)
        {
            bool retorno;
            if (get(xmlDocumentoEletronico.key()) != null)
            {
                try
                {
                    update(xmlDocumentoEletronico);
                    retorno = true;
                    return retorno;
                }
                catch (Exception e)
                {
                    Logger.Logger.error(this.ToString(), e);
                    retorno = false;
                    return retorno;
                }
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "XmlDocumentoEletronico :" + xmlDocumentoEletronico.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// No lookup precedes delete; false only when it throws.
        /// </summary>
        public bool deletar(Model.XmlDocumentoEletronico xmlDocumentoEletronico)
        {
            try
            {
                delete(xmlDocumentoEletronico);
                return true;
            }
            catch (Exception e)
            {
                Logger.Logger.error(this.ToString(), e);
            }
            return false;
        }
        /// <summary>
        /// Takes the first row with this ChaveAcesso, stamps dtAlt with the current time, copies
        /// the cancellation date, protocol and reason, and sets cancelarDocumentoIdee to 1.
        /// Exceptions are not caught here.
        /// </summary>
        public void CancelaXml(string chaveAcesso, DateTime? dataCancelamento, long? numeroProtocoloCancelamento, string motivoCancelamento)
        {
            var update = getWhere(x => x.ChaveAcesso == chaveAcesso).FirstOrDefault();
            update.dtAlt = DateTime.Now;
            update.dtCancelamento = dataCancelamento;
            update.numeroProtocoloCancelamento = numeroProtocoloCancelamento;
            update.motivoCancelamento = motivoCancelamento;
            update.cancelarDocumentoIdee = 1;
            // The local variable named update hides the base method, so this. is needed to call
            // the method instead of the variable.
            this.update(update);
        }
    }
}
