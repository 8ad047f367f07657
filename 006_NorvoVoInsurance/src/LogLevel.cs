namespace NorvoVo.Insurance
{
    /// <summary>
    /// How serious a logged message is. Declared in the logger's namespace, so Logger's LogLevel
    /// is this one and not the framework's internal System.LogLevel.
    /// </summary>
    public enum LogLevel
    {
        INFO,
        WARNING,
        ERROR,
        SEVERE
    }
}
