/*
 * Holds one branch record keyed by grupo, empresa_id and codigo, with its address and registration
 * fields. It also holds a reference to its Empresa and collections of its Unidade and
 * FilialParametro rows. The constructor creates both collections empty, and key() and
 * keyToString() read the three key fields in the same order.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Model
{
    public class Filial : Model.Base.IModel
    {
        public Filial()
        {
            // Both collections are created here, so a new Filial can take Add calls on
            // unidade_filial or filialParametro_filial without a null check; the empresa reference
            // is not set and stays null.
            this.unidade_filial = new List<Unidade>();

            this.filialParametro_filial = new List<FilialParametro>();

        }
        public int grupo { get; set; }
        public int empresa_id { get; set; }
        public int codigo { get; set; }
        public Int32? digitoCnpj { get; set; }
        public String apelido { get; set; }
        public Int32? ativoInativo { get; set; }
        public Int32? cep { get; set; }
        public String pais { get; set; }
        public String uf { get; set; }
        public String cidade_id { get; set; }
        public String endereco { get; set; }
        public Int32? numero { get; set; }
        public String complemento { get; set; }
        public DateTime? dtinc { get; set; }
        public DateTime? dtAlt { get; set; }
        public String inscricaoEstadual { get; set; }
        public String bairro { get; set; }
        public String cnpj { get; set; }
        public String contato { get; set; }
        public int matriz { get; set; }
        public String inscricaoMunicipal { get; set; }
        public String numeroRntrc_id { get; set; }
        public DateTime? dtinativo { get; set; }
        public string senhaTotem { get; set; }
        public virtual Empresa empresa { get; set; }

        public virtual ICollection<Unidade> unidade_filial { get; set; }

        public virtual ICollection<FilialParametro> filialParametro_filial { get; set; }

        /// <summary>
        /// With grupo 1, empresa_id 2 and codigo 3 this returns "Grupo 1, Empresa 2, Codigo 3, ",
        /// with the trailing comma and space included.
        /// </summary>
        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", grupo);
            s.AppendFormat("Empresa {0}, ", empresa_id);
            s.AppendFormat("Codigo {0}, ", codigo);

            return s.ToString();
        }
        public object[] key()
        {
            Object[] key = new Object[3];
            key.SetValue(grupo, 0);
            key.SetValue(empresa_id, 1);
            key.SetValue(codigo, 2);
            return key;
        }
    }
}
