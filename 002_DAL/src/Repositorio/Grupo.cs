/*
 * Repository for Model.Grupo whose only members are its two constructors over the generic base.
 */
using System;
using DAL.Repositorio.Base;
using Model;

namespace DAL.Repositorio
{
    public class Grupo : Repositorio<Model.Grupo>, IDisposable
    {
        public Grupo()
            : base()
        {
        }

        public Grupo(ITransacao trx)
            : base(trx)
        {
        }

    }

}
