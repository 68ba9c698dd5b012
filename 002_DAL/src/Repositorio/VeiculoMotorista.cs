/*
 * Finds the cnpjCpfCodigo of the vehicle's padrao driver for a group and company.
 */
using DAL.Repositorio.Base;
using System;
using System.Linq;

namespace DAL.Repositorio
{
    public class VeiculoMotorista : Repositorio<Model.VeiculoMotorista>, IDisposable
    {
        public VeiculoMotorista() : base() { }
        public VeiculoMotorista(ITransacao trx) : base(trx) { }


        /// <summary>
        /// Matches grupo, empresa and veiculo_id against the plate, with padrao equal to 1. Returns
        /// an empty string instead of null when no row matches.
        /// </summary>
        public string buscaMotorista(int grupo, int empresa, string placa)
        {
            Model.VeiculoMotorista rt = new Model.VeiculoMotorista();
            rt = getWhere(x => x.grupo == grupo && x.empresa == empresa && x.veiculo_id == placa && x.padrao == 1).FirstOrDefault();
            if (rt == null)
            {
                return "";
            }
            return rt.cnpjCpfCodigo;
        }
    }
}
