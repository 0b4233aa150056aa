namespace Quest.Schema.MSSQL.Interfaces.Dependencies
{
    /// <summary>
    /// Which dependencies a model load takes in.
    /// </summary>
    public enum DependLoadTypes
    {
        All
    }
}
