namespace NorvoVo.SchemaImport.Resources
{
    /// <summary>
    /// A layout or label that comes with a schema entry.
    /// </summary>
    public class LayoutObject
    {
    }
}
