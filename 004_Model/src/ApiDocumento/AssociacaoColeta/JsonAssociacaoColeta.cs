/*
 * Flat payload of a collection association: an integer action code, a document key, an event date,
 * and vehicle, trailer and driver identifiers, all as text.
 */
namespace Model.ApiDocumento.AssociacaoColeta
{
    public class JsonAssociacaoColeta
    {
        /// <summary>
        /// Plain int rather than Acao, so any number can be stored here, including zero.
        /// </summary>
        public int acao { get; set; }
        public string chavedocumentocoleta { get; set; }
        public string dataevento { get; set; }
        public string veiculo { get; set; }
        public string carreta1 { get; set; }
        public string carreta2 { get; set; }
        public string carreta3 { get; set; }
        public string motorista { get; set; }
    }
}
