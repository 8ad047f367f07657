/*
 * Tab control whose header strip is shrunk to flat fixed tabs one pixel high; outside the designer
 * it also intercepts one window message.
 */
using System;
using System.Windows.Forms;

public class TablessControl : TabControl
{
	protected override void WndProc(ref Message o)
	{
		if (o.Msg == 0x1328 && !DesignMode)
		{
			o.Result = (IntPtr)1;
		}
		else base.WndProc(ref o);
	}

	private void UponTabSelected()
	{
		SuspendLayout();
		ResumeLayout(false);
	}

	public TablessControl()
	{
		Appearance = TabAppearance.FlatButtons;
		ItemSize = new System.Drawing.Size(0, 1);
		SizeMode = TabSizeMode.Fixed;
	}
}
