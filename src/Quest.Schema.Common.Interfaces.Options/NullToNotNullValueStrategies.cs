namespace Quest.Schema.Common.Interfaces.Options
{
    /// <summary>
    /// How NULL values are handled when a column becomes NOT NULL.
    /// </summary>
    public enum NullToNotNullValueStrategies
    {
        Default
    }
}
