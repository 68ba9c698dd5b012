/*
 * Holds the top-level record, keyed only by codigo, with code-formatting and generation settings
 * for the plan of accounts and the cost centres. It also holds the collection of its Empresa rows,
 * which the constructor creates empty.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Model
{
    public class Grupo : Model.Base.IModel
    {
        public Grupo()
        {
            this.empresa_grupo = new List<Empresa>();
        }
        public int codigo { get; set; }
        public String nome { get; set; }
        public Int32? ativoInativo { get; set; }
        public DateTime? dtinc { get; set; }
        public DateTime? dtAlt { get; set; }
        public String formatacaoCodigoEstruturalPlanoConta { get; set; }
        public Int32? gerarReduzidoPlanoConta { get; set; }
        public String formatacaoCodigoEstruturalCentroCusto { get; set; }
        public Int32? gerarCodigoCentroCusto { get; set; }
        public DateTime? dtinativo { get; set; }
        public Int32? instituicaoPlanoReferencialPadrao { get; set; }

        public virtual ICollection<Empresa> empresa_grupo { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", codigo);

            return s.ToString();
        }
        public object[] key()
        {
            // The key has one element, the boxed codigo, and keyToString labels it "Grupo", so
            // codigo 5 gives "Grupo 5, ".
            Object[] key = new Object[1];
            key.SetValue(codigo, 0);
            return key;
        }
    }
}
