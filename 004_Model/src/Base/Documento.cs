/*
 * Holds a document's identifying fields. RetornoProcessamentoArquivo collects these in its
 * documento list. Every field is nullable, so a partly identified document can still be listed.
 */
namespace Model.Base
{
    /// <summary>
    /// Identifying fields shared by the fiscal documents.
    /// </summary>
    public abstract class Documento
    {
        public int? TipoDocumento { get; set; }
        public int? Grupo { get; set; }
        public int? Empresa { get; set; }
        public int? Filial { get; set; }
        public int? Unidade { get; set; }
        public int? DiferenciadorNumeroSequencia { get; set; }
        public int? Serie { get; set; }
        public int? NumeroSequencia { get; set; }
    }
}
