using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Act.UI;
using NorvoVo.QuickNotes;
using Xunit;

namespace Tests
{
    /// <summary>QuickNotes (008): note templates inserted into the host's history window.</summary>
    public class QuickNotesTests
    {
        /// <summary>
        /// QuickNotes.OnActLogon past its licence check, as it is written: its two window handlers
        /// are the compiler-made methods of its anonymous delegates, activity first.
        /// </summary>
        private static QuickNotes Logon(ActApplication app)
        {
            QuickNotes plugin = new QuickNotes { ActApp = app };
            WindowManager manager = new WindowManager();
            MethodInfo[] opened = typeof(QuickNotes).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).Where(m => m.Name.StartsWith("<OnActLogon>")).OrderBy(m => m.Name).ToArray();
            manager.OnActivityWindowOpen += (WindowOpenHandler)Delegate.CreateDelegate(typeof(WindowOpenHandler), plugin, opened[0]);
            manager.OnHistoryWindowOpen += (WindowOpenHandler)Delegate.CreateDelegate(typeof(WindowOpenHandler), plugin, opened[1]);
            Support.Set(plugin, "windowManager", manager);
            object worker = Activator.CreateInstance(typeof(QuickNotes).Assembly.GetType("Storage.ConfigurationStore"), Support.Call(plugin, "GetAppSettings"));
            Support.Set(plugin, "worker", worker);
            Support.Set(plugin, "settings", Support.Call(worker, "Load") ?? ConfigurationItem.Seed());
            return plugin;
        }

        [Fact]
        public void NotesButtonInTheHistoryWindowInsertsTheCheckedLines()
        {
            ActApplication app = Support.Start(Support.Database());
            app.Show();
            QuickNotes plugin = Logon(app);
            WindowManager manager = (WindowManager)Support.Get(plugin, "windowManager");
            Application.AddMessageFilter(manager);
            NoteItem note = new NoteItem("Follow-up");
            note.NoteValues.AddRange(new[] { "Sent the quote.", "Waiting for the signature.", "Call back next week." });
            ((ConfigurationItem)Support.Get(plugin, "settings")).Notes.Add(note);

            string[] details = new string[2];
            for (int i = 0; i < 2; i++)
            {
                int n = i;
                Support.Script(Support.On<DetailsForm>(f =>
                {
                    RichTextBox box = Support.Find<RichTextBox>(f, "UserSignatureText");
                    box.Text = n == 0 ? "" : "Met Ann.";
                    // The button comes once the window's first messages have passed the filter.
                    for (int wait = 0; wait < 100 && f.Controls.Find("_noteButton", false).Length == 0; wait++)
                        Application.DoEvents();
                    Support.Find<Button>(f, "_noteButton").PerformClick();
                    ((ContextMenuStrip)Support.Get(plugin, "noteButtonMenu")).Items.Cast<ToolStripItem>().Single(m => m.Text == "Follow-up").PerformClick();
                    details[n] = box.Text;
                    f.Close();
                }), Support.On<InsertNotesForm>(f =>
                {
                    CheckedListBox lines = Support.Find<CheckedListBox>(f, "clbNotes");
                    lines.SetItemChecked(0, true);
                    lines.SetItemChecked(2, true);
                    f.AcceptButton.PerformClick();
                }));
                app.ExecuteCommand("Insert.History");
            }
            Application.RemoveMessageFilter(manager);
            app.Close();
            Assert.Empty(Support.Messages);

            // After inserting, the code sends Ctrl+Home and Backspace. Under Mono the window is
            // activated again only after Ctrl+Home has gone, so Backspace takes the last character.
            string nl = Environment.NewLine;
            Assert.StartsWith("Sent the quote." + nl + "Call back next week", details[0]);
            Assert.StartsWith("Met Ann." + nl + "Sent the quote." + nl + "Call back next week", details[1]);
        }

        [Fact]
        public void SettingsPageAddsAndEditsATemplateThatIsSavedAndReadBack()
        {
            ActApplication app = Support.Start(Support.Database());
            QuickNotes plugin = Logon(app);
            ucQuickNotesConfig page = (ucQuickNotesConfig)plugin.ConfigurationInterface;
            Form settings = new Form();
            settings.Controls.Add(page);
            settings.Show();
            ((TextBox)Support.Get(page, "txPhrase")).Text = "Closing";
            ((Button)Support.Get(page, "btnAdd")).PerformClick();
            ListBox list = (ListBox)Support.Get(page, "lbDynaText");
            Assert.Equal(new[] { "Types of Drugs", "Salient Features - Bajaj POS Medicare", "Closing" }, list.Items.Cast<object>().Select(i => i.ToString()));

            list.SelectedIndex = 2;
            Support.Script(Support.On<NoteValuesEditor>(f =>
            {
                Assert.Equal(new[] { "1376" }, Support.Find<TextBox>(f, "tbValues").Lines);
                Support.Find<TextBox>(f, "tbName").Text = "Closing call";
                Support.Find<TextBox>(f, "tbValues").Lines = new[] { "Thanks for your time.", "", "Speak soon." };
                Support.Find<Button>(f, "btnOK").PerformClick();
            }));
            ((Button)Support.Get(page, "btnEdit")).PerformClick();
            Assert.True(plugin.OnSave());
            settings.Close();

            NoteItem saved = ((ConfigurationItem)Support.Get(Logon(Support.Start(app.PADFileToOpen)), "settings")).Notes.Last();
            Assert.Equal("Closing call", saved.Name);
            Assert.Equal(new[] { "Thanks for your time.", "Speak soon." }, saved.NoteValues);
        }
    }
}
