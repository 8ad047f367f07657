namespace NorvoVo.Insurance
{
    internal static class ActInsuranceSyncConstants
    {
        /// <summary>
        /// The import commands: each ID is its parent menu's name, the separator and a name, so
        /// both go under the main menu's Tools menu.
        /// </summary>
        internal static class Commands
        {
            internal const string Import = "Tools.InsuranceImport";
            internal const string ImportText = "Import Contacts from Excel...";
            internal const string PolicyImport = "Tools.PolicyImport";
            internal const string PolicyImportText = "Import Policies from Excel...";
        }
    }
}
