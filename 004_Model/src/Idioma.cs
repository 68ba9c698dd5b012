/*
 * Holds one record keyed by codigo, with a description and status dates. It has two collections,
 * of MensagemSistematraducao and of Usuario, which the constructor creates empty so callers can
 * add to them at once.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Model
{
    public class Idioma : Model.Base.IModel
    {
        public Idioma()
        {
            this.mensagemSistematraducao_codigoIdioma = new List<MensagemSistematraducao>();

            this.usuario_codigoIdioma = new List<Usuario>();
        }
        public int codigo { get; set; }
        public DateTime? dtinc { get; set; }
        public DateTime? dtAlt { get; set; }
        public Int32? ativoInativo { get; set; }
        public String descricao { get; set; }
        public DateTime? dtinativo { get; set; }

        public virtual ICollection<MensagemSistematraducao> mensagemSistematraducao_codigoIdioma { get; set; }

        public virtual ICollection<Usuario> usuario_codigoIdioma { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            // Codigo 4 gives "Codigo Idioma 4, "; key() returns the same value alone in a
            // one-element array.
            s.AppendFormat("Codigo Idioma {0}, ", codigo);

            return s.ToString();
        }
        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(codigo, 0);
            return key;
        }
    }
}
