namespace Model.Enums
{
    /// <summary>
    /// SIM is 0, so an unset value means yes.
    /// </summary>
    public enum GerarComErro
    {
        SIM = 0,
        NAO = 1
    }
}
