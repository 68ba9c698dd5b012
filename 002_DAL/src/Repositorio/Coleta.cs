/*
 * Forwards pickup actions to database functions. Each method builds the matching function call
 * from the pickup's key (group, company, branch, unit, number differentiator, series, number) and
 * its issue date, runs it, and returns every row the function gives. Associating a pickup also
 * carries the vehicle, up to three trailers, the driver and an action code. This class enforces no
 * order among the four calls.
 */
using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using DAL.Repositorio.FuncaoSchema.Manutencao;

namespace DAL.Repositorio
{
    /// <summary>
    /// Pickup orders and the events the document API reports on them; each event function gives no
    /// row when the pickup does not exist.
    /// </summary>
    public class Coleta : Repositorio<Model.Coleta>, IDisposable
    {
        public Coleta() : base() { }

        public Coleta(ITransacao trx) : base(trx) { }

        /// <summary>
        /// pAcao is passed through unread; only the database function gives its values a meaning.
        /// </summary>
        public List<Model.FuncaoSchema.Manutencao.IntechlogColetaAssociacaoProcessar> AssociarColeta(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, string pVeiculo, string pCarreta1, string pCarreta2, string pCarreta3, string pMotorista, int pAcao, DateTime pDataEmissao)
        {
            // Arguments are passed by position, so their order here must match the
            // IntechlogColetaAssociacaoProcessar constructor.
            return executaFuncao<Model.FuncaoSchema.Manutencao.IntechlogColetaAssociacaoProcessar>(new IntechlogColetaAssociacaoProcessar(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pVeiculo, pCarreta1, pCarreta2, pCarreta3, pMotorista, pAcao, pDataEmissao));
        }

        /// <summary>
        /// Passing, performing and finishing a pickup take only its key and issue date.
        /// </summary>
        public List<Model.FuncaoSchema.Manutencao.IntechlogColetaPassarProcessar> PassarColeta(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, DateTime pDataEmissao)
        {
            return executaFuncao<Model.FuncaoSchema.Manutencao.IntechlogColetaPassarProcessar>(new IntechlogColetaPassarProcessar(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pDataEmissao));
        }

        public List<Model.FuncaoSchema.Manutencao.IntechlogColetaRealizarProcessar> RealizarColeta(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, DateTime pDataEmissao)
        {
            return executaFuncao<Model.FuncaoSchema.Manutencao.IntechlogColetaRealizarProcessar>(new IntechlogColetaRealizarProcessar(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pDataEmissao));
        }

        public List<Model.FuncaoSchema.Manutencao.IntechlogColetaFinalizarProcessar> FinalizarColeta(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, DateTime pDataEmissao)
        {
            return executaFuncao<Model.FuncaoSchema.Manutencao.IntechlogColetaFinalizarProcessar>(new IntechlogColetaFinalizarProcessar(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pDataEmissao));
        }
    }
}
