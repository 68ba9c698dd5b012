/*
 * Repository over Model.Ixlanor.XmlSimConsulta. Its only addition, inserir, passes the record to
 * the inherited insert and returns what that call returns.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio.Ixlanor
{
    public class XmlSimConsulta : Repositorio<Model.Ixlanor.XmlSimConsulta>, IDisposable
    {
        public XmlSimConsulta() : base() { }

        public XmlSimConsulta(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Stores the consultation; the database gives its id.
        /// </summary>
        public Model.Ixlanor.XmlSimConsulta inserir(Model.Ixlanor.XmlSimConsulta xmlSimConsulta)
        {
            return insert(xmlSimConsulta);
        }
    }
}
