// Stand-in for the CRM's activity and history windows, part of stubs/Act: a regarding line and a
// details box, the RichTextBox named UserSignatureText that add-ins look into.
using System.Drawing;
using System.Windows.Forms;

namespace Act.UI
{
    public class DetailsForm : Form
    {
        internal readonly TextBox Regarding = new TextBox { Name = "Regarding", Bounds = new Rectangle(10, 30, 480, 20) };
        internal readonly RichTextBox Details = new RichTextBox { Name = "UserSignatureText", Bounds = new Rectangle(10, 60, 480, 200) };

        internal DetailsForm(string name, string title)
        {
            Name = name;
            Text = title;
            ClientSize = new Size(500, 305);
            Button ok = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(334, 272, 75, 23) };
            Button cancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(415, 272, 75, 23) };
            CancelButton = cancel;
            Controls.AddRange(new Control[] { new Label { Text = "Regarding:", Bounds = new Rectangle(10, 10, 200, 18) }, Regarding, Details, ok, cancel });
        }
    }
}
