/*
 * Provides a button that, on each click, sends Ctrl+S to the active window, waits for it to be
 * handled, then raises the normal Click event.
 */
using System;
using System.Windows.Forms;
using Act.Framework;
using Act.Shared.ComponentModel;


namespace NorvoVo.Controls
{
	[Act.Shared.ComponentModel.CustomControl(true)]
	public class NorvoVoSaveButton : Button
	{
		#region Constructor

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public NorvoVoSaveButton()
		{
			// Text
			this.Text = "Save";
		}
		
		#endregion
		
		#region OnCreateControl

        /// <summary>
        /// Empty override: nothing is set up when the control is created.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
protected override void OnCreateControl()
        {
        }

		#endregion

        #region OnClick

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
protected override void OnClick(EventArgs e)
        {
            // SendWait blocks until the keystroke is processed, so Click subscribers run only
            // afterwards.
            SendKeys.SendWait("^s");
            base.OnClick(e);
        }
        #endregion
	}
}
