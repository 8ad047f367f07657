using System.Windows.Forms;
using Act.Shared.ComponentModel;

namespace NorvoVo.Controls
{
	/// <summary>
	/// A do-nothing subclass of <see cref="TabControl"/>, included so that it can be defined as a custom control. This allows the use of tabbed control solutions on the data panes. 
	/// </summary>
	[CustomControl(true)]
	public class NorvoVoTabbedPanel : TabControl
	{
		/// <inheritdoc />
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
		}
		/// <summary>
		/// Initialises a new instance of the <see cref="NorvoVoTabbedPanel"/> class.
		/// </summary>
		public NorvoVoTabbedPanel()
		{
		}
	}
}
