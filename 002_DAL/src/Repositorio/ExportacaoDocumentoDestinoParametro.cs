using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository of the parameters a web-service destination sends with the file.
    /// </summary>
    public class ExportacaoDocumentoDestinoParametro : Repositorio<Model.ExportacaoDocumentoDestinoParametro>, IDisposable
    {
        public ExportacaoDocumentoDestinoParametro() : base() { }

        public ExportacaoDocumentoDestinoParametro(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Every parameter of one destination, in id order.
        /// </summary>
        public List<Model.ExportacaoDocumentoDestinoParametro> buscarTodosPorDestino(long idExportacaoDocumentoDestino)
        {
            return getWhere(x => x.idExportacaoDocumentoDestino_id == idExportacaoDocumentoDestino).OrderBy(x => x.id).ToList();
        }
    }
}
