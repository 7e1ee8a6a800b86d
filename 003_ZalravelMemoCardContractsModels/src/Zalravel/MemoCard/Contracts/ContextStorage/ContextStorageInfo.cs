namespace Zalravel.MemoCard.Contracts.ContextStorage
{
    /// <summary>
    /// Holds the ContextStorage namespace that the learn methods import; nothing is stored here yet.
    /// </summary>
    public static class ContextStorageInfo
    {
    }
}
