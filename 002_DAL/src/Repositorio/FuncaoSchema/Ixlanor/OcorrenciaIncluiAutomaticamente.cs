/*
 * Packs the arguments of an automatic occurrence record into a call of
 * ixlanor.fnc_ocorrencia_inclui_automaticamente. ImportacaoEdi.GravarOcorrencia builds this object
 * and reads the first row it returns.
 */
using System;

namespace DAL.Repositorio.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Call that records an occurrence of a document (or of one of its invoices).
    /// </summary>
    public class OcorrenciaIncluiAutomaticamente : Funcao
    {
        /// <summary>
        /// Every argument is nullable, and a null is passed on as a null argument rather than being
        /// dropped.
        /// </summary>
        public OcorrenciaIncluiAutomaticamente(int? pngrupo, int? pnempresa, int? pnfilial, int? pnunidade, int? pndiferenciadornumero, int? pnserie, int? pnnumero, int? pnnumeronotafiscal, int? pnfilialdigitado, int? pnunidadedigitado, int? pnsequencia, int? pntipodocumento, string pccnpjcpfcodigo, int? pnocorrencia, string pcobservacao, int? pnmotivo, int? pnocorrenciacliente, int? pnobservacaoocorrenciacliente, string pcobservacaocliente, DateTime? pddtocorrencia, DateTime? pddtagendamento, DateTime? pddtquitacao, int? pnfilialreclamacao, int? pnunidadereclamacao, string pccontato, int? pnusuariodigitacao, int? pnnavio, int? pnsetor, DateTime? pddtemissao, string pjparametrosadicionais, int? pntipoinclusao, int? pnatualizar)
        {
            // tipoParametro is left unset, so the values are passed one by one, not as a single
            // row.
            nome = @"ixlanor.fnc_ocorrencia_inclui_automaticamente";
            // The 32 values keep the constructor's parameter order, and that order must match the
            // database function's signature.
            parametros = new object[] { pngrupo, pnempresa, pnfilial, pnunidade, pndiferenciadornumero, pnserie, pnnumero, pnnumeronotafiscal, pnfilialdigitado, pnunidadedigitado, pnsequencia, pntipodocumento, pccnpjcpfcodigo, pnocorrencia, pcobservacao, pnmotivo, pnocorrenciacliente, pnobservacaoocorrenciacliente, pcobservacaocliente, pddtocorrencia, pddtagendamento, pddtquitacao, pnfilialreclamacao, pnunidadereclamacao, pccontato, pnusuariodigitacao, pnnavio, pnsetor, pddtemissao, pjparametrosadicionais, pntipoinclusao, pnatualizar };
        }
    }
}
