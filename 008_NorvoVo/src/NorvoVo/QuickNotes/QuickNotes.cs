/*
 * Adds a "Notes" drop-down button to activity and history windows of the host application and
 * inserts ready-made note text into those windows. At logon, when the license check passes, a
 * WindowManager is registered as an application message filter, and its window-open events place a
 * button at the top right of each new window. The saved notes are loaded from a configuration
 * store on the workgroup's public app-data path; a seeded set is used when nothing is stored.
 * Clicking a button rebuilds a context menu from the notes; picking an entry opens
 * InsertNotesForm, and on OK the built text goes into the window that owns the button.
 * Administrators get a configuration control filled from the current settings, OnSave writes it
 * back through the same store, and Dispose removes the message filter.
 */
using Act.UI;
using NorvoVo.Lic;
using NorvoVo.Plugin;
using Resources;
using Storage;
using System;
using System.Drawing;
using System.Windows.Forms;
 
namespace NorvoVo.QuickNotes
{
    public partial class QuickNotes : CPlugin
    {
        /// <summary>
        /// Created in the constructor, so ConfigurationInterface and OnSave can use it before or
        /// without a licensed logon.
        /// </summary>
        private ucQuickNotesConfig configurationInterface;

        /// <summary>
        /// Only created in OnActLogon when the license is activated, which is why Dispose checks it
        /// for null.
        /// </summary>
        private WindowManager windowManager;

        /// <summary>
        /// One store serves loading at logon, saving in OnSave and the note dialog through its
        /// noteStore property.
        /// </summary>
        private ConfigurationStore worker;

        /// <summary>
        /// The note set that both builds the menu and is searched when a menu entry is chosen.
        /// </summary>
        private ConfigurationItem settings;

        /// <summary>
        /// The button clicked last; each window has its own button, and the insert step treats this
        /// button's Parent as the form to write into.
        /// </summary>
        private Button noteButon;
        /// <summary>
        /// Rebuilt on every click; the previous menu is disposed first.
        /// </summary>
        private ContextMenuStrip noteButtonMenu;

        private ActApplication _act;
        public ActApplication ActApp
        {
            get { return this._act; }
            set { this._act = value; }
        }

        /// <summary>
        /// When the license is not activated nothing is set up, so worker, settings and
        /// windowManager stay null.
        /// </summary>
        public void OnActLogon()
        {
            if (QLicenseManager.GetInstance.IsLicenseActivated())
            {
                windowManager = new WindowManager();
                windowManager.OnActivityWindowOpen += delegate (Form ActivityWindow)
                {
                    System.Windows.Forms.Button noteButton = new System.Windows.Forms.Button();
                    noteButton.Name = "_noteButton";
                    noteButton.Text = "Notes" + char.ConvertFromUtf32(8595);
                    noteButton.Size = new System.Drawing.Size(105, 20);
                    ActivityWindow.Controls.Add(noteButton);
                    noteButton.BringToFront();

                    // Right-aligned with a 5-pixel margin, set after the button is added to the
                    // form; for a form 800 wide, x = 800 - 105 - 5 = 690.
                    noteButton.Location = new Point(ActivityWindow.Width - noteButton.Width - 5, 0);
                    noteButton.Image = ResourceStrings.GetBitmap();
                    noteButton.ImageAlign = ContentAlignment.MiddleLeft;
                    noteButton.TextAlign = ContentAlignment.MiddleRight;
                    noteButton.Click += new EventHandler(noteButton_Click);
                };

                windowManager.OnHistoryWindowOpen += delegate (System.Windows.Forms.Form HistoryWindow)
                {
                    Button noteButton = new Button();
                    noteButton.Name = "_noteButton";
                    noteButton.Text = "Notes" + char.ConvertFromUtf32(8595);
                    noteButton.Size = new System.Drawing.Size(105, 20);

                    HistoryWindow.Controls.Add(noteButton);
                    noteButton.BringToFront();

                    // History windows use a 15-pixel margin; for a form 800 wide, x = 800 - 105 -
                    // 15 = 680.
                    noteButton.Location = new Point(HistoryWindow.Width - noteButton.Width - 15, 0);
                    noteButton.Image = ResourceStrings.GetBitmap();
                    noteButton.ImageAlign = ContentAlignment.MiddleLeft;
                    noteButton.TextAlign = ContentAlignment.MiddleRight;
                    noteButton.Click += new System.EventHandler(this.noteButton_Click);
                };
                // The window-open events above are raised from messages this filter sees, so
                // registration must stay in place until Dispose removes it.
                Application.AddMessageFilter(this.windowManager);
                this.worker = new ConfigurationStore(this.GetAppSettings());
                this.settings = (ConfigurationItem)this.worker.Load();
                // A null result from Load means nothing is saved yet, and the seeded default note
                // set is used instead.
                if (this.settings == null)
                {
                    this.settings = (ConfigurationItem)ConfigurationItem.Seed();
                }
            }
        }

        /// <summary>
        /// The menu is rebuilt before it is shown, so it lists the current notes and records this
        /// sender as the target button; it opens just below the button at y = button height (20).
        /// </summary>
        private void noteButton_Click(object o, EventArgs ea)
        {
            this.InitializeUI(o);
            this.noteButtonMenu.Show(this.noteButon, new Point(0, this.noteButon.Size.Height));
        }
        /// <summary>
        /// A null argument keeps the previously stored button, so only the menu is rebuilt.
        /// </summary>
        private void InitializeUI(object button=null)
        {
            if (button != null)
            {
                this.noteButon = (Button)button;
            }
            if (this.noteButtonMenu != null)
            {
                this.noteButtonMenu.Dispose();
            }
            this.noteButtonMenu = new ContextMenuStrip();

            // Each note name becomes one entry; the click handler finds the note again by matching
            // the entry text.
            foreach (NoteItem n in settings.Notes)
            {
                ToolStripItem item = this.noteButtonMenu.Items.Add(n.Name);
                item.Click += new EventHandler(this.NoteToParse_Click);
                this.noteButtonMenu.Items.Add(item);
            }
        }
        /// <summary>
        /// Only the first note whose name matches the entry text, ignoring case, is used, because
        /// of the break. Any exception, including Find returning no control so that [0] throws, is
        /// shown in a message box instead of being propagated.
        /// </summary>
        private void NoteToParse_Click(object o, EventArgs ea)
        {
            try
            {
                System.Windows.Forms.ToolStripMenuItem clickedMenu = (System.Windows.Forms.ToolStripMenuItem)o;
                foreach (NoteItem n in settings.Notes)
                {
                    if (n.Name.ToLower() == clickedMenu.Text.ToLower())
                    {
                        InsertNotesForm addArea = new InsertNotesForm();
                        addArea.NoteValues = n.NoteValues;
                        addArea.noteStore = this.worker;
                        // When the dialog is cancelled nothing is inserted, but the loop still
                        // stops at the matching note.
                        if (addArea.ShowDialog() == DialogResult.OK)
                        {
                            string noteToInsert = (string)addArea.BuildCheckedNotesText();

                            System.Windows.Forms.Form activeForm = (Form)this.noteButon.Parent;
                            // Compares the first dot-separated part of the host version: "22.1.0"
                            // gives 22 and takes the keystroke path, "21.3" takes the RichTextBox
                            // path. A non-numeric part throws and is reported by the catch.
                            if (Int32.Parse(Application.ProductVersion.Split('.')[0]) > 21)
                            {
                                System.Windows.Forms.Control activeControl = activeForm.Controls.Find("lvActivityLog", true)[0];
                                // Newlines become '\b' first so each line break is one character in
                                // the loop below, which sends Enter for it.
                                string keysToSend = noteToInsert.Replace(Environment.NewLine, "\b");
                                activeForm.ActiveControl = activeControl;
                                activeControl.Focus();
                                // Ctrl+End puts the caret at the end of the log, so typed text is
                                // appended after the existing content.
                                SendKeys.SendWait("^{END}");

                                for (int i = 0; i < keysToSend.Length; i++)
                                {
                                    char currentChar = keysToSend[i];
                                    if (currentChar != '\b')
                                    {
                                        string key = currentChar.ToString();
                                        // These characters have meaning in SendKeys syntax and
                                        // must be wrapped in braces to be typed literally; for
                                        // example "+" is sent as "{+}".
                                        if ("+^%~(){}[]".IndexOf(currentChar) >= 0)
                                        {
                                            key = "{" + key + "}";
                                        }
                                        SendKeys.SendWait(key);
                                    }
                                    else
                                    {
                                        SendKeys.SendWait("{ENTER}");
                                    }
                                }
                                // After typing, the caret goes back to the start with Ctrl+Home,
                                // and then Enter is sent.
                                SendKeys.SendWait("^{HOME}");
                                SendKeys.SendWait("{ENTER}");
                            }
                            else
                            {
                                System.Windows.Forms.RichTextBox rTextBox = (RichTextBox)activeForm.Controls.Find("UserSignatureText", true)[0];
                                System.Windows.Forms.RichTextBox noteTextBox = new System.Windows.Forms.RichTextBox();
                                // A leading newline is added only when the box already has text,
                                // so the note starts on its own line.
                                if (!string.IsNullOrEmpty(rTextBox.Text))
                                {
                                    noteTextBox.Text = Environment.NewLine + noteToInsert;
                                }
                                else
                                {
                                    noteTextBox.Text = noteToInsert;
                                }
                                // A zero-length selection at the end makes the SelectedRtf
                                // assignment an append that keeps the note's RTF formatting.
                                rTextBox.Select(rTextBox.TextLength, 0);
                                rTextBox.SelectedRtf = noteTextBox.Rtf;
                                rTextBox.Update();
                                activeForm.ActiveControl = rTextBox;
                                SendKeys.SendWait("^{HOME}");
                                SendKeys.SendWait("{BACKSPACE}");
                            }
                        }
                        break;
                    }
                }
            }
            catch (Exception da)
            {
                System.Windows.Forms.MessageBox.Show("Unable to add text to the current box. Reason: " + da.Message, this.Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        public void InitializeUI()
        {
        }

        /// <summary>
        /// Returns false after showing the error, so the caller can tell that the save did not
        /// happen.
        /// </summary>
        public bool OnSave()
        {
            try
            {
                this.worker.Save(this.configurationInterface.GetConfiguration());
                return true;
            }
            catch (Exception da)
            {
                System.Windows.Forms.MessageBox.Show("Saving Quick Note configuration information failed. Reason: " + da.Message, this.Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
        }

        public void Dispose()
        {
            if (this.windowManager != null)
            {
                Application.RemoveMessageFilter(this.windowManager);
            }
        }

        /// <summary>
        /// Makes sure the path ends with "/"; for example "C:\Data" becomes "C:\Data/", while
        /// "C:\Data/" is left unchanged.
        /// </summary>
        private string GetAppSettings()
        {
            string appSettings = "";
            appSettings = (string)ActApp.ActFramework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.PublicAppData, true);
            if (!appSettings.Substring(appSettings.Length - 1, 1).Equals("/"))
            {
                appSettings = appSettings + "/";
            }
            return appSettings;
        }

        /// <summary>
        /// Non-administrators get null; for administrators the control is refilled from the current
        /// settings on every read.
        /// </summary>
        public System.Windows.Forms.UserControl ConfigurationInterface
        {
            get
            {
                if (this.IsAdministrator())
                {
                    this.configurationInterface.SetConfiguration(this.settings);
                    return this.configurationInterface;
                }
                return null;
            }
        }

        /// <summary>
        /// Compares role IDs of the current user and the framework's administrator role.
        /// </summary>
        public bool IsAdministrator()
        {
            if (this.ActApp.ActFramework.CurrentUser.Role.RoleID == ((Act.Framework.Roles.RoleManager)this.ActApp.ActFramework.Roles).Role_Administrator.RoleID)
            {
                return true;
            }
            return false;
        }

        public string Author
        {
            get
            {
                return "Jane Doe <jane.doe@mail.example>";
            }
        }

        public string Description
        {
            get
            {
                return "Lets you create defined notes with variables that can easily be inserted to activities and like.";
            }
        }

        public string Name
        {
            get
            {
                return "Quick Notes";
            }
        }

        public string Version
        {
            get
            {
                return "1.5.0.0";
            }
        }

        public QuickNotes()
        {
            App.Startup.StaticInitializer.Warmup();
            this.configurationInterface = new ucQuickNotesConfig();
            AmIValid(this);
        }
    }
}
