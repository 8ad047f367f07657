/*
 * Subclasses the Windows Forms data grid so that an exception thrown while painting is swallowed
 * and another repaint is requested.
 */
using System.Windows.Forms;
using Act.Shared.Collections.Specialized;
using Act.Shared.ComponentModel;

namespace DataGridViewPlus
{
	public partial class DataGridViewPlus : System.Windows.Forms.DataGridView
	{
		public DataGridViewPlus()
		{
			InitializeComponent();
		}

		protected override void OnPaint(PaintEventArgs o)
		{
			try
			{
				base.OnPaint(o);
			}
			catch
			{
				// The whole control is marked for a later paint pass instead of rethrowing.
				Invalidate();
			}
		}
	}
}
