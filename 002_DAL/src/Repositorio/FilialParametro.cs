/*
 * Repository for Model.FilialParametro that adds nothing to the generic Repositorio base beyond
 * its two constructors.
 */
using System;
using DAL.Repositorio.Base;
using Model;

namespace DAL.Repositorio
{
    public class FilialParametro : Repositorio<Model.FilialParametro>, IDisposable
    {
        public FilialParametro()
            : base()
        {
        }

        public FilialParametro(ITransacao trx)
            : base(trx)
        {
        }
    }

}
