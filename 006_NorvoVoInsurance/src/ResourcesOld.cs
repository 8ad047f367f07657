namespace NorvoVo.Insurance
{
    internal static class ResourcesOld
    {
        internal static class Commands
        {
            /// <summary>The command bar that holds the Tools menu.</summary>
            internal const string ToolsMenu = "MainMenu";
        }

        internal static class Strings
        {
            /// <summary>Separates a parent menu's name from the command's name in a command ID.</summary>
            internal const string Seprator = ".";
        }
    }
}
