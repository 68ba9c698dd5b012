using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository of the destinations of the document exports.
    /// </summary>
    public class ExportacaoDocumentoDestino : Repositorio<Model.ExportacaoDocumentoDestino>, IDisposable
    {
        public ExportacaoDocumentoDestino() : base() { }

        public ExportacaoDocumentoDestino(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Every destination of one export document, in id order; empty when it has none.
        /// </summary>
        public List<Model.ExportacaoDocumentoDestino> buscarTodosPorExportacao(long idExportacaoDocumento)
        {
            return getWhere(x => x.idExportacaoDocumento_id == idExportacaoDocumento).OrderBy(x => x.id).ToList();
        }
    }
}
