namespace Zalravel.MemoCard.Contracts.Enums
{
    /// <summary>
    /// Severity of a log entry; sent to the server as its number. Information is another name for
    /// Info.
    /// </summary>
    public enum LogSeverity
    {
        Info = 0,
        Information = Info,
        Warning = 1,
        Error = 2,
        Critical = 3
    }

    /// <summary>
    /// What a card edit does; the default value is an insert.
    /// </summary>
    public enum ModifyState
    {
        Insert = 0,
        Update = 1
    }

    public enum GenderType
    {
        Male = 1,
        Female = 2
    }

    /// <summary>
    /// Role of a user; 1 is the admin that the app checks for.
    /// </summary>
    public enum RoleType
    {
        Admin = 1
    }

    /// <summary>
    /// Kind of a toast or alert. Error is another name for Errors, so both get the error style.
    /// </summary>
    public enum AlertType
    {
        Success = 0,
        Warning = 1,
        Info = 2,
        Errors = 3,
        Error = Errors
    }
}
