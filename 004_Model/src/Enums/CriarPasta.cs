/*
 * Folder creation choices numbered one to four, with Nao first.
 */
namespace Model.Enums
{
    public enum CriarPasta
    {
        Nao = 1,
        Pagador_de_Frete = 2,
        Emissor_Documento = 3,
        Numero_Fatura = 4
    }
}
