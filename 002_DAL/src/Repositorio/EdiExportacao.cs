using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;

namespace DAL.Repositorio
{
    /// <summary>
    /// Exports the EDI file of an export lot through the database.
    /// </summary>
    public class EdiExportacao : Repositorio<Model.LoteExportacaoEdi>, IDisposable
    {
        public EdiExportacao() : base() { }

        public EdiExportacao(ITransacao trx) : base(trx) { }

        /// <summary>
        /// The lines of the file, in order; the lot (grupo, empresa, sequenciaLote) gets the size
        /// and date of the file.
        /// </summary>
        public List<string> exportarEdi(int grupo, int empresa, int filial, int unidade, int usuario, long ediExportacao,
            long? sequenciaLote, string cnpjCpfCodigo, int? ediTipo, string nomeArquivo, string parametros)
        {
            return executaFuncao<string>(new DAL.Repositorio.FuncaoSchema.EdiExportacaoExportar(grupo, empresa, filial, unidade, usuario,
                ediExportacao, sequenciaLote, cnpjCpfCodigo, ediTipo, nomeArquivo, parametros));
        }
    }
}
