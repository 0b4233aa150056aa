/*
 * Holds the one OptionGroupInfo instance of each group. OptionGroupInfo compares by reference, so
 * a new instance with an equal name, such as "Model.Sync", is a different group, and
 * OptionsStorage.Set rejects it.
 */
namespace Quest.Schema.Common.Interfaces
{
    /// <summary>
    /// The groups that options belong to.
    /// </summary>
    public static class OptionGroups
    {
        public static class Model
        {
            public static readonly OptionGroupInfo Load = new OptionGroupInfo("Model.Load");
            /// <summary>
            /// Only the SQL Server options use this group; CommonOptions declares nothing under
            /// Compare.
            /// </summary>
            public static readonly OptionGroupInfo Compare = new OptionGroupInfo("Model.Compare");
            public static readonly OptionGroupInfo Sync = new OptionGroupInfo("Model.Sync");
            public static readonly OptionGroupInfo DDLScripting = new OptionGroupInfo("Model.DDLScripting");
        }
    }
}
