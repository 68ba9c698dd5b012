namespace Model.Enums
{
    /// <summary>
    /// What an electronic freight payment is bound to at the payment administrator.
    /// </summary>
    public enum TipoVinculoAdministradoraPef
    {
        FRETE = 1
    }
}
