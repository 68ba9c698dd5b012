/*
 * Inserts the links between a processed EDI file and its documents through a new repository. Any
 * exception is logged and not thrown, so the caller is not told when the insert fails.
 */
namespace BLL.Arquivo {
    using DAL.Repositorio.Arquivo;
    using Logger;
    using Model.Arquivo;
    using Model.Base;
    using System;
    using System.Collections.Generic;
    using Repositorio = DAL.Repositorio;
    
    
    public class EdiImportacaoProcessadoDocumento {
        public void InserirDocumento(IList<Documento> documento, Model.Arquivo.EdiImportacaoProcessado processado) {

            try {
                Repositorio.Arquivo.EdiImportacaoProcessadoDocumento repo = new Repositorio.Arquivo.EdiImportacaoProcessadoDocumento();
                repo.inserirLista(documento, processado);
            } catch (Exception e) {
                Logger.error(this.ToString(), e);
            }
        }
    }
}
