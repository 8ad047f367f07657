/*
 * A user control showing four bold labels and four check boxes; its designer layout fetches the
 * font name, control names and texts through GetString.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace NorvoVo.IconChanger
{
    public partial class ucLayoutChecker : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ucLayoutChecker()
        {
            // InitializeComponent never creates the tool tip, so it is built here.
            this.toolTip = new System.Windows.Forms.ToolTip();

            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetString(int index)
        {
            return d.StringTable.jq(index);
        }
    }
}
