// Stand-in for the CRM's main window and its add-in interface, part of stubs/Act. It is not the
// CRM: it is a plain window with the CRM's command bars shown as menus, a contact pane over the
// JSON database, logon and logoff, and the commands that add-ins register.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Act.Shared.Windows.Forms.Navigation;
using Act.UI.Core;
using Act.UI.LayoutDesigner;

namespace Act.UI
{
    public delegate void CommandHandler(string command);

    public enum RegisterType
    {
        Default,
        Any
    }

    /// <summary>The add-in interface: the CRM loads the add-in and calls OnLoad with its window.</summary>
    public interface IPlugin
    {
        void OnLoad(ActApplication actApp);
        void OnUnLoad();
    }

    public class ApplicationState
    {
        public Contact CurrentContact { get; internal set; }
        /// <summary>The contacts of the current lookup.</summary>
        public ContactList CurrentContactList { get; set; }
    }

    public class ActApplication : Form
    {
        private readonly Dictionary<string, CommandHandler> commands = new Dictionary<string, CommandHandler>();
        private readonly Panel contactPane = new Panel();
        private readonly Label contactName = new Label();
        private readonly TableLayoutPanel contactFields = new TableLayoutPanel();
        private Contact shownContact;
        private bool firstViewPending;

        public ActApplication()
        {
            Instance = this;
            Text = "Act!";
            Size = new Size(1000, 600);
            KeyPreview = true;
            ApplicationState = new ApplicationState();
            Explorer = new Explorer(new CommandBar("MainMenu"), new CommandBar("Tools"));
            // The main menu's own menus, under which add-ins put their commands.
            Explorer.CommandBarCollection["MainMenu"].ControlCollection.Add(new CommandBarButton("Tools", "", null, "Tools", null, null));
            AddWindowCommand("Schedule", "Schedule.Activity", "Activity...", false);
            AddWindowCommand("Insert", "Insert.History", "History...", true);

            // The navigation bar: one group per view, and the group an add-in may rename.
            NavBar navBar = new NavBar { Name = "NavBar1", Dock = DockStyle.Left };
            foreach (string view in new[] { "Contacts:Contact", "Companies:Company", "Groups:Group", "Opportunities:Opportunity" })
                navBar.AddGroup(view.Split(':')[0], (s, e) => ShowView(view.Split(':')[1] + "DetailView"));
            navBar.AddGroup("TITLE_CHANGER", null);
            CurrentViewName = "ContactDetailView";

            contactPane.Name = "ContactPane";
            contactPane.Dock = DockStyle.Fill;
            contactPane.AutoScroll = true;
            contactName.SetBounds(10, 10, 400, 24);
            contactName.Font = new Font(Font.FontFamily, 12F, FontStyle.Bold);
            Button previous = new Button { Text = "<", Bounds = new Rectangle(420, 8, 30, 26) };
            Button next = new Button { Text = ">", Bounds = new Rectangle(455, 8, 30, 26) };
            previous.Click += (s, e) => MoveContact(-1);
            next.Click += (s, e) => MoveContact(1);
            contactFields.SetBounds(10, 45, 480, 400);
            contactFields.ColumnCount = 2;
            contactFields.AutoSize = true;
            contactPane.Controls.AddRange(new Control[] { contactName, previous, next, contactFields });
            Controls.Add(contactPane);
            Controls.Add(navBar);
            Controls.Add(Explorer.CommandBarCollection["Tools"].Strip);
            Controls.Add(Explorer.CommandBarCollection["MainMenu"].Strip);
        }

        public static ActApplication Instance { get; private set; }

        public event EventHandler AfterLogon;
        public event EventHandler BeforeLogoff;
        public event EventHandler AfterLogoff;
        public event EventHandler CurrentViewChanged;
        public event EventHandler CurrentContactChanged;

        public Explorer Explorer { get; private set; }
        public ActFramework ActFramework { get; private set; }
        public ApplicationState ApplicationState { get; private set; }
        public string PADFileToOpen { get; set; }
        public string CurrentViewName { get; private set; }
        public UILayoutDesignerManager UILayoutDesignerManager { get; private set; }

        public new string ProductVersion
        {
            get { return "20.1.0.0"; }
        }

        /// <summary>Opens the database file and logs the user on; the lookup holds all contacts and the user's own contact is current.</summary>
        public void LogOn(string padFile, string userLogOn)
        {
            PADFileToOpen = padFile;
            DbFile db = DbFile.Load(padFile);
            ActFramework = new ActFramework(db, userLogOn);
            UILayoutDesignerManager = new UILayoutDesignerManager(db.Layouts);
            ApplicationState.CurrentContactList = ActFramework.Contacts.GetContacts();
            ApplicationState.CurrentContact = ActFramework.CurrentUser.Contact;
            ShowContact();
            if (AfterLogon != null)
                AfterLogon(this, EventArgs.Empty);
            firstViewPending = true;
            if (Visible)
                OpenFirstView();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            OpenFirstView();
        }

        /// <summary>After logon the CRM opens the contact view on the user's own record: the view and then the contact change, once.</summary>
        private void OpenFirstView()
        {
            if (!firstViewPending || ActFramework == null)
                return;
            firstViewPending = false;
            ShowView("ContactDetailView");
            if (CurrentContactChanged != null)
                CurrentContactChanged(this, EventArgs.Empty);
        }

        public void LogOff()
        {
            if (BeforeLogoff != null)
                BeforeLogoff(this, EventArgs.Empty);
            ActFramework = null;
            ApplicationState.CurrentContact = null;
            ApplicationState.CurrentContactList = null;
            ShowContact();
            if (AfterLogoff != null)
                AfterLogoff(this, EventArgs.Empty);
        }

        public bool RegisterCommand(string commandName, CommandHandler handler, RegisterType registerType)
        {
            commands[commandName] = handler;
            return true;
        }

        public void RevokeCommand(string commandName)
        {
            commands.Remove(commandName);
        }

        public void ExecuteCommand(string commandName)
        {
            CommandHandler handler;
            if (commands.TryGetValue(commandName, out handler))
                handler(commandName);
        }

        /// <summary>A main-menu command that opens the activity or the history window for the current contact.</summary>
        private void AddWindowCommand(string menu, string commandName, string caption, bool history)
        {
            CommandBarButton parent = new CommandBarButton(menu, "", null, menu, null, null);
            Explorer.CommandBarCollection["MainMenu"].ControlCollection.Add(parent);
            parent.AddSubItem(new CommandBarButton(caption, "", null, commandName, null, null));
            RegisterCommand(commandName, c => ShowDetailsWindow(history), RegisterType.Default);
        }

        /// <summary>Opens the activity or history window; OK on the history window records the history.</summary>
        public void ShowDetailsWindow(bool history)
        {
            using (DetailsForm form = history ? new DetailsForm("HistoryForm", "Record History") : new DetailsForm("ActivityForm", "Schedule Activity"))
            {
                if (form.ShowDialog(this) == DialogResult.OK && history && ApplicationState.CurrentContact != null)
                    ActFramework.Histories.CreateHistory(ApplicationState.CurrentContact, Guid.Empty, new Act.Framework.Histories.HistoryType { Name = "History" }, false, DateTime.Now, DateTime.Now, form.Regarding.Text, form.Details.Text).Update();
            }
        }

        /// <summary>Shows another view, as its group in the navigation bar does.</summary>
        public void ShowView(string viewName)
        {
            CurrentViewName = viewName;
            if (CurrentViewChanged != null)
                CurrentViewChanged(this, EventArgs.Empty);
        }

        /// <summary>Makes another contact of the lookup current, as the record navigation buttons do.</summary>
        public void MoveContact(int step)
        {
            ContactList list = ApplicationState.CurrentContactList;
            if (list == null || list.Count == 0)
                return;
            int index = list.IndexOf(ApplicationState.CurrentContact) + step;
            ApplicationState.CurrentContact = list[(index % list.Count + list.Count) % list.Count];
            ShowContact();
            if (CurrentContactChanged != null)
                CurrentContactChanged(this, EventArgs.Empty);
        }

        /// <summary>Ctrl+S saves the current record, with the edit in the focused field.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyData == (Keys.Control | Keys.S) && ApplicationState.CurrentContact != null)
            {
                foreach (TextBox box in contactFields.Controls.OfType<TextBox>())
                    CommitField(box, ApplicationState.CurrentContact);
                ApplicationState.CurrentContact.Update();
                e.Handled = true;
            }
        }

        /// <summary>An edited field is written to the contact its box was made for when it is left or the record is saved.</summary>
        private void CommitField(TextBox box, Contact contact)
        {
            MutableEntityFieldDescriptor field = (MutableEntityFieldDescriptor)box.Tag;
            if (box.Text != Convert.ToString(field.GetValue(contact)))
                field.SetValue(contact, box.Text);
        }

        /// <summary>Shows the current contact's fields; a value that code sets on it is shown at once.</summary>
        private void ShowContact()
        {
            if (shownContact != null)
                shownContact.Fields.FieldChanged -= ShowField;
            Contact contact = shownContact = ApplicationState.CurrentContact;
            contactName.Text = contact == null ? "" : contact.ToString();
            contactFields.Controls.Clear();
            if (contact == null)
                return;
            contact.Fields.FieldChanged += ShowField;
            foreach (ContactFieldDescriptor field in ActFramework.Contacts.GetContactFieldDescriptors())
            {
                TextBox box = new TextBox { Width = 300, Text = Convert.ToString(field.GetValue(contact)), Tag = field };
                box.Validated += (s, e) => CommitField(box, contact);
                contactFields.Controls.Add(new Label { Text = field.DisplayName, AutoSize = true });
                contactFields.Controls.Add(box);
            }
        }

        private void ShowField(string fieldName)
        {
            foreach (TextBox box in contactFields.Controls.OfType<TextBox>())
            {
                MutableEntityFieldDescriptor field = (MutableEntityFieldDescriptor)box.Tag;
                if (field.TableName + "." + field.ColumnName == fieldName)
                    box.Text = Convert.ToString(field.GetValue(shownContact));
            }
        }
    }
}
