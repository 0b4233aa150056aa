namespace Quest.Shared
{
    /// <summary>
    /// Database platforms that options are kept for.
    /// </summary>
    public enum ProviderPlatforms
    {
        SqlServerMssql
    }
}
