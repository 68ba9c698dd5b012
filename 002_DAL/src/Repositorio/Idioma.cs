/*
 * Repository for Model.Idioma whose only members are its two constructors over the generic base.
 */
using System;
using DAL.Repositorio.Base;
using Model;

namespace DAL.Repositorio
{
    public class Idioma : Repositorio<Model.Idioma>, IDisposable
    {
        public Idioma()
            : base()
        {
        }

        public Idioma(ITransacao trx)
            : base(trx)
        {
        }

    }

}
