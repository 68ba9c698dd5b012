using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Repositorio.Base;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository for waybills (public.conhecimento) and the ACON accounting queries on them.
    /// </summary>
    public class Conhecimento : Repositorio<Model.Conhecimento>, IDisposable
    {
        public Conhecimento() : base() { }

        public Conhecimento(ITransacao trx) : base(trx) { }

        /// <summary>
        /// GL voucher interface rows of the documents of the group, company and branch issued or
        /// cancelled in the period; a document number "0" reads every document.
        /// </summary>
        public List<Model.FuncaoSchema.IntegracaoKNQueryGLVoucherInterface> IntegracaoKnQueryGLVoucher(int pGrupo, int pEmpresa, int pFilial, string pNumeroDocumento, DateTime pDataInicial, DateTime pDataFinal)
        {
            return executaFuncao<Model.FuncaoSchema.IntegracaoKNQueryGLVoucherInterface>(new FuncaoSchema.IntegracaoknQueryGLVoucherInterface(pGrupo, pEmpresa, pFilial, pNumeroDocumento, pDataInicial, pDataFinal));
        }

        /// <summary>
        /// AP invoice rows (one per line) of the payable documents of the group, company and branch
        /// issued in the period; type or number 0 reads every type or number.
        /// </summary>
        public List<Model.FuncaoSchema.ExportaRegistroAP154> ExportaRegistroAP154(int pGrupo, int pEmpresa, int pFilial, int pTipoDocumento, int pNumeroDocumento, DateTime pDataInicial, DateTime pDataFinal)
        {
            return executaFuncao<Model.FuncaoSchema.ExportaRegistroAP154>(new FuncaoSchema.ExportaRegistroAP154(pGrupo, pEmpresa, pFilial, pTipoDocumento, pNumeroDocumento, pDataInicial, pDataFinal));
        }

        /// <summary>
        /// Records the CNPJ/CPF/code as pending an ACON account-code mapping.
        /// </summary>
        public void GravaErroDeParaAccountCode(int pGrupo, int pEmpresa, string pCnpjCpfCodigo)
        {
            executaFuncao<int>(new FuncaoSchema.CadastroDeparapendenteAcon(pGrupo, pEmpresa, pCnpjCpfCodigo));
        }

        /// <summary>
        /// The waybill of a CT-e access key: the branch whose CNPJ is in positions 7-20 of the key,
        /// the series in 23-25 and the number in 26-34. Null when the key is not 44 digits or
        /// nothing matches.
        /// </summary>
        public Model.Conhecimento buscarPorChave(string chaveCte)
        {
            if (chaveCte == null || chaveCte.Length != 44 || !chaveCte.All(char.IsDigit))
                return null;
            string cnpj = chaveCte.Substring(6, 14);
            int serie = int.Parse(chaveCte.Substring(22, 3));
            int numero = int.Parse(chaveCte.Substring(25, 9));
            Model.Filial filial = new Filial(trx).getWhere(x => x.cnpj == cnpj).FirstOrDefault();
            if (filial == null)
                return null;
            return getWhere(x => x.Grupo == filial.grupo && x.Empresa == filial.empresa_id && x.Filial == filial.codigo && x.Serie == serie && x.NumeroSequencia == numero).FirstOrDefault();
        }
    }
}
