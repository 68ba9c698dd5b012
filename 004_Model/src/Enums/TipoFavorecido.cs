namespace Model.Enums
{
    /// <summary>
    /// Payee of an electronic freight payment advance, as in AdministradoraPefTipoFavorecido.codigoInterno.
    /// </summary>
    public enum TipoFavorecido
    {
        Motorista = 1
    }
}
