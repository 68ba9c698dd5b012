/*
 * Flat payload linking an occurrence to the keys in chaveacessocte and chaveacessonfe. The motive
 * code is nullable so it can be absent, while the internal occurrence code is zero when unset.
 */
namespace Model.ApiDocumento.AssociacaoOcorrencia
{
    public class JsonAssociarOcorrencia
    {
        public string chaveacessocte { get; set; }
        public string chaveacessonfe { get; set; }
        public int codigoocorrenciainterna { get; set; }
        public int? codigomotivo { get; set; }
        public string recebedor { get; set; }
        public string dataocorrencia { get; set; }
        public string observacao { get; set; }
    }
}
