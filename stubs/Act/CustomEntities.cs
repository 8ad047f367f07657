// Stand-in for the CRM SDK's custom tables, part of stubs/Act.
using Act.Framework.MutableEntities;

namespace Act.Framework.CustomEntities
{
    public abstract class CustomEntity : MutableEntity
    {
    }

    /// <summary>A row of a custom table that is linked to contacts.</summary>
    public class CustomSubEntity : CustomEntity
    {
    }
}
