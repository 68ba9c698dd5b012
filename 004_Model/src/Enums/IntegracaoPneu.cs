/*
 * Two enums: one naming a single integration, Aferineu, and another listing eight send operations
 * numbered one to eight.
 */
namespace Model.Enums
{
    public enum IntegracaoPneu
    {
        Aferineu = 1
    }

    public enum IntegracaoPneuOperacao
    {
        Enviar_Veiculo = 1,
        Enviar_Marca_Pneu = 2,
        Enviar_Modelo_Pneu = 3,
        Enviar_Pneu = 4,
        Enviar_Incluir_Pneu_Veiculo = 5,
        Enviar_Remover_Pneu_Veiculo = 6,
        Enviar_Trocar_Pneu = 7,
        Enviar_Filial = 8
    }
}
