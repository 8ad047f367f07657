using System.Collections.Generic;
using System.Windows.Forms;

namespace NorvoVo.QuickNotes
{
    public delegate void WindowOpenHandler(Form window);

    /// <summary>
    /// Watches the application's messages for the host's activity and history windows and raises
    /// an event once for each such window that opens.
    /// </summary>
    public class WindowManager : IMessageFilter
    {
        private const string ActivityWindowName = "ActivityForm";
        private const string HistoryWindowName = "HistoryForm";

        private readonly HashSet<Form> seen = new HashSet<Form>();

        public event WindowOpenHandler OnActivityWindowOpen;
        public event WindowOpenHandler OnHistoryWindowOpen;

        public bool PreFilterMessage(ref Message m)
        {
            Control control = Control.FromHandle(m.HWnd);
            Form form = control == null ? null : control.FindForm();
            if (form != null && (form.Name == ActivityWindowName || form.Name == HistoryWindowName) && seen.Add(form))
            {
                form.FormClosed += (s, e) => seen.Remove(form);
                WindowOpenHandler handler = form.Name == ActivityWindowName ? OnActivityWindowOpen : OnHistoryWindowOpen;
                if (handler != null)
                    handler(form);
            }
            // Messages are only watched, never consumed.
            return false;
        }
    }
}
