/*
 * Repetition intervals from Minuto (1) up to Anualmente (6).
 */
namespace Model.Enums
{
    public enum Repeticao
    {
        Minuto = 1,
        Hora = 2,
        Diariamente = 3,
        Semanalmente = 4,
        Mensalmente = 5,
        Anualmente = 6
    }
}
