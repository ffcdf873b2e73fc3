namespace bb
{
    /// <summary>
    /// What becomes of a deleted category's tasks.
    /// </summary>
    public enum DeleteAction
    {
        None,
        Delete,
        DeleteTasks = Delete,
        ChangeCategory,
        MoveTasks = ChangeCategory
    }
}
