using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Payee type of an electronic freight payment administrator, with the internal code the
    /// payment rules compare against Model.Enums.TipoFavorecido.
    /// </summary>
    public class AdministradoraPefTipoFavorecido : Model.Base.IModel
    {
        public int codigo_id { get; set; }
        public string tipoFavorecido { get; set; }
        public int codigoInterno { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Codigo_id {0}, ", codigo_id);
            s.AppendFormat("TipoFavorecido {0}, ", tipoFavorecido);
            return s.ToString();
        }

        /// <summary>
        /// Key order: codigo_id, tipoFavorecido.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[2];
            key.SetValue(codigo_id, 0);
            key.SetValue(tipoFavorecido, 1);
            return key;
        }
    }
}
