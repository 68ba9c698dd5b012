/*
 * Business wrapper over the vehicle IPVA document repository. It fetches a record by Id and passes
 * a RENAVAM code, due date and two indicator flags to the repository's existence query. It also
 * updates a whole record or inserts a new one, with no rules added beyond delegation.
 */
using DAL.Repositorio.Ixlanor;
using Model.Ixlanor;
using Model.FuncaoSchema.Ixlanor;
using System;
using System.Linq;
using Repositorio = DAL.Repositorio;

namespace BLL.Ixlanor
{
    public class GerenciadoraDocumentalVeiculoIpva
    {
        /// <summary>
        /// First record with the given Id, or null when none exists.
        /// </summary>
        public GerenciadoraDocumentalVeiculoIPVA select(long pIdGerenciadoraDocumentalVeiculoIpva)
        {
            return new Repositorio.Ixlanor.GerenciadoraDocumentalVeiculoIpva().getWhere(
                x => x.Id == pIdGerenciadoraDocumentalVeiculoIpva).FirstOrDefault();
        }

        /// <summary>
        /// result starts as null and ends holding whatever the repository query returns. The two
        /// int indicators are passed through without checks.
        /// </summary>
        public ConsultaIpvaDpvat GetExisteIpvaDpvatVencimento(string pCodigoRenavam, DateTime pVencimento, int pIndicadorIpvaDpvat, int pIndicadorIpvaParcela)
        {
            ConsultaIpvaDpvat result = null;

            using (Repositorio.Ixlanor.GerenciadoraDocumentalVeiculoIpva client = new Repositorio.Ixlanor.GerenciadoraDocumentalVeiculoIpva())
                result = client.GetExisteIpvaDpvatVencimento(pCodigoRenavam, pVencimento, pIndicadorIpvaDpvat, pIndicadorIpvaParcela);

            return result;
        }

        /// <summary>
        /// Uses updateAll, so the object is written as given instead of re-reading the stored row
        /// and copying chosen fields.
        /// </summary>
        public void Atualizar(GerenciadoraDocumentalVeiculoIPVA pGerenciadoraDocumentalVeiculoIpva)
        {
            using (Repositorio.Ixlanor.GerenciadoraDocumentalVeiculoIpva client = new Repositorio.Ixlanor.GerenciadoraDocumentalVeiculoIpva())
                client.updateAll(pGerenciadoraDocumentalVeiculoIpva);
        }

        /// <summary>
        /// Returns the object produced by the repository insert. No id is assigned here before
        /// inserting.
        /// </summary>
        public GerenciadoraDocumentalVeiculoIPVA Incluir(GerenciadoraDocumentalVeiculoIPVA pGerenciadoraDocumentalVeiculoIpva)
        {
            using (Repositorio.Ixlanor.GerenciadoraDocumentalVeiculoIpva client = new Repositorio.Ixlanor.GerenciadoraDocumentalVeiculoIpva())
                return client.inserir(pGerenciadoraDocumentalVeiculoIpva);
        }
    }
}
