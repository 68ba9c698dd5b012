/*
 * Records which documents an EDI run produced: inserirLista writes one
 * arquivo.ediimportacaoprocessadodocumento row per document, each pointing at the processed-file
 * record through its id.
 */
using DAL.Repositorio.Base;
using Model.Base;
using System;
using System.Collections.Generic;

namespace DAL.Repositorio.Arquivo
{
    /// <summary>
    /// Documents of the processed EDI files (arquivo.ediimportacaoprocessadodocumento).
    /// </summary>
    public class EdiImportacaoProcessadoDocumento : Repositorio<Model.Arquivo.EdiImportacaoProcessadoDocumento>, IDisposable
    {
        public EdiImportacaoProcessadoDocumento() : base() { }

        public EdiImportacaoProcessadoDocumento(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Links each document, by its key, to the processed file.
        /// </summary>
        public void inserirLista(IList<Documento> documentos, Model.Arquivo.EdiImportacaoProcessado processado)
        {
            // processado must already be inserted so that its database-numbered id is set. An
            // empty list inserts nothing, and a null list throws NullReferenceException.
            foreach (Documento documento in documentos)
            {
                // Field names differ between the two types: DiferenciadorNumeroSequencia feeds
                // diferenciadorNumero and NumeroSequencia feeds numero. A document listed twice is
                // inserted twice.
                insert(new Model.Arquivo.EdiImportacaoProcessadoDocumento()
                {
                    idEdiImportacaoProcessado_id = processado.id,
                    tipoDocumento = documento.TipoDocumento,
                    grupo = documento.Grupo,
                    empresa = documento.Empresa,
                    filial = documento.Filial,
                    unidade = documento.Unidade,
                    diferenciadorNumero = documento.DiferenciadorNumeroSequencia,
                    serie = documento.Serie,
                    numero = documento.NumeroSequencia
                });
            }
        }
    }
}
