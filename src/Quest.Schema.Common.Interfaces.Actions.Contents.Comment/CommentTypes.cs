namespace Quest.Schema.Common.Interfaces.Actions.Contents.Comment
{
    /// <summary>
    /// Kinds of comment written into a script.
    /// </summary>
    public enum CommentTypes
    {
        Common
    }
}
