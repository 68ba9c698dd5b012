/*
 * Repository for Veiculo rows. It walks the rebocador links from one plate to the next and finds a
 * vehicle by plate. It lists renavam codes of active vehicles in a given tipofrota, and it sends
 * traffic infraction data to a database import function.
 */
using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using Model.FuncaoSchema.Ixlanor;

namespace DAL.Repositorio
{
    public class Veiculo : Repositorio<Model.Veiculo>, IDisposable
    {
        public Veiculo() : base() { }
        public Veiculo(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Starts with the given plate, then follows rebocador from row to row. It stops on a null
        /// link or after four hops, so the list holds at most five plates. For example, with A
        /// towing B and B's rebocador null, the result is [A, B].
        /// </summary>
        public List<string> buscaCarreta(string placa)
        {
            List<string> retorno = new List<string>();
            retorno.Add(placa);

            int j = 1;
            string teste = placa;
            while (true)
            {
                // j starts at 1 and grows once per added plate, so this ends the loop after four
                // additions.
                if (j == 5)
                {
                    break;
                }
                // get is keyed by the plate alone, passed as a one-element key array.
                teste = get(new object[] { teste }).rebocador;
                if (teste == null)
                {
                    break;
                }
                retorno.Add(teste);
                j++;
            }
            return retorno;
        }

        /// <summary>
        /// First vehicle whose placa matches, or null if none does.
        /// </summary>
        public Model.Veiculo select(string pPlaca)
        {
            return getWhere(x => x.placa == pPlaca).FirstOrDefault();
        }

        /// <summary>
        /// Only rows with this tipofrota, ativoinativo 1 and a non-null codigorenavam contribute,
        /// and only their codigorenavam values are returned.
        /// </summary>
        public List<string> selectByTipoFrota(int tipofrota)
        {
            return getWhere(x => x.tipofrota == tipofrota && x.ativoinativo ==  1 && x.codigorenavam != null).Select(x => x.codigorenavam).ToList();
        }
		
        /// <summary>
        /// Passes all arguments to the InfracaoTransitoRegistroProcessarImportacao function and
        /// returns its first row. It returns null when the function yields no rows or throws, and a
        /// thrown error is logged.
        /// </summary>
        public InfracaoTransitoRegistroProcessarImportacao infracaoTransitoRegistroProcessarImportacao(
            int grupo, int empresa, string placa, string renavam, DateTime datainfracao,
            DateTime? vencimentoinfracao, int codigoexterno, string descricao, decimal? valorpagar,
            decimal? valorcomdesconto, decimal? valordesconto, string localinfracao, string municipio,
            string guia, string ait, string codorgao, string boleto)
        {
            InfracaoTransitoRegistroProcessarImportacao retorno = null;
            try
            {
                retorno = executaFuncao<InfracaoTransitoRegistroProcessarImportacao>(new FuncaoSchema.Ixlanor.InfracaoTransitoRegistroProcessarImportacao(grupo, empresa, placa, renavam, datainfracao, vencimentoinfracao, codigoexterno, descricao, valorpagar, valorcomdesconto, valordesconto, localinfracao, municipio, guia, ait, codorgao, boleto)).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return retorno;
        }
    }
}
