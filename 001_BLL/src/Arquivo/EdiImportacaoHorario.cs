/*
 * Reads EDI import schedules and their parameter rows, and writes the last generation time for one
 * schedule. Selection keeps only active schedules whose linked import is also active.
 */
namespace BLL.Arquivo {
    using DAL.Repositorio.Arquivo;
    using Model.Arquivo;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Repositorio = DAL.Repositorio;

    public class EdiImportacaoHorario {
        public Model.Arquivo.EdiImportacaoHorario buscaPorChave(int id) {
            Repositorio.Arquivo.EdiImportacaoHorario repo = new Repositorio.Arquivo.EdiImportacaoHorario();

            return repo.get(id);
        }

        public List<Model.Arquivo.EdiImportacaoHorarioParametro> buscarParametro(long id) {
            Repositorio.Arquivo.EdiImportacaoHorarioParametro repositorio = new Repositorio.Arquivo.EdiImportacaoHorarioParametro();
            return repositorio.buscarParametro(id);
        }

        public void UpdateDtUltimaGeracao(Model.Arquivo.EdiImportacaoHorario ediImportacaoHorario, DateTime dtUltimageracao) {
            Repositorio.Arquivo.EdiImportacaoHorario repo = new Repositorio.Arquivo.EdiImportacaoHorario();
            // The argument supplies only its key. The local variable is replaced by the row
            // re-read from the repository, so unsaved changes on the caller's object are not
            // written and that object is left untouched.
            ediImportacaoHorario = repo.get((object[])ediImportacaoHorario.key());
            ediImportacaoHorario.dtUltimaGeracao = dtUltimageracao;
            repo.update(ediImportacaoHorario);
        }

        /// <summary>
        /// With a date, returns active schedules whose dtAlt or dtinc is strictly later than it;
        /// with null, returns every active schedule. The linked import must also have ativo equal
        /// to 1 in both cases. Because the comparison is strict, a schedule inserted exactly at the
        /// given instant is not returned.
        /// </summary>
        public List<Model.Arquivo.EdiImportacaoHorario> dataAlteracaoOuInclusaoMaiorOuTodos(DateTime? ultimaDataVerificada) {

            List<Model.Arquivo.EdiImportacaoHorario> result = null;

            Repositorio.Arquivo.EdiImportacaoHorario repositorio = new Repositorio.Arquivo.EdiImportacaoHorario();

            if (ultimaDataVerificada.HasValue)
                result = repositorio.getWhere(edi =>
                                         (edi.dtAlt > ultimaDataVerificada || edi.dtinc > ultimaDataVerificada) &&
                                         edi.ativo == 1 && edi.ediImportacao_idEdiImportacao.ativo == 1).ToList();
            else
                result = repositorio.getWhere(edi => edi.ativo == 1 && edi.ediImportacao_idEdiImportacao.ativo == 1).ToList();


            return result;
        }
    }
}
