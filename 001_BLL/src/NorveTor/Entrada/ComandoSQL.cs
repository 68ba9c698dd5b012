/*
 * Carries an id, a numeric command type and the command text.
 */
namespace BLL.NorveTor.Entrada
{
    public class ComandoSQL
    {
        public long id { get; set; }
        public int tipoComando { get; set; }
        public string comando { get; set; }
    }
}
