/*
 * Entity of one vehicle registration lookup at the document manager, identified by plate and
 * Renavam code with a base date and a method number; the Dpvat and IPVA rows point back to it
 * through IdGerenciadoraDocumentalVeiculo.
 */
using System;
using System.Text;

namespace Model.Ixlanor
{
    /// <summary>
    /// Vehicle registration lookup at the document manager (ixlanor.gerenciadoradocumentalveiculo).
    /// </summary>
    public class GerenciadoraDocumentalVeiculo : Model.Base.IModel
    {
        public long Id { get; set; }
        public string Placa { get; set; }
        public string CodigoRenavam { get; set; }
        public DateTime DtBase { get; set; }
        public int Metodo { get; set; }
        public DateTime DtInc { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            // Uses the capitalised Id property, giving text such as "Id 12, ".
            s.AppendFormat("Id {0}, ", Id);
            return s.ToString();
        }

        /// <summary>
        /// Key order: Id.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(Id, 0);
            return key;
        }
    }
}
