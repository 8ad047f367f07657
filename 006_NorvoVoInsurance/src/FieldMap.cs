/*
 * Pairs one Excel field name with an ActField name as two settable strings.
 */
namespace NorvoVo.Insurance
{
    public class FieldMap
    {
        public string ExcelField { get; set; }

        public string ActField { get; set; }

    }
}
