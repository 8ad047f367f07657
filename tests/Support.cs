using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Databases made in the tests and the host's part, as the start does it.</summary>
    internal static class Support
    {
        internal const string AdminId = "0a6f3f0e-0000-4000-8000-000000000001";
        internal const string StandardId = "0a6f3f0e-0000-4000-8000-000000000002";

        /// <summary>A database with an administrator and a standard user, each with a contact; more can be added.</summary>
        internal static JObject Database()
        {
            return JObject.Parse(@"{
                Users: [ { UserLogOn: 'Chris Admin', Role: 'Administrator', ContactID: '" + AdminId + @"' },
                         { UserLogOn: 'Sam Standard', Role: 'Standard', ContactID: '" + StandardId + @"' } ],
                ContactFields: [ { TableName: 'TBL_CONTACT', ColumnName: 'FIRSTNAME', DisplayName: 'First Name' },
                                 { TableName: 'TBL_CONTACT', ColumnName: 'LASTNAME', DisplayName: 'Last Name' } ],
                Contacts: [ { ID: '" + AdminId + @"', Values: { FIRSTNAME: 'Chris', LASTNAME: 'Admin' } },
                            { ID: '" + StandardId + @"', Values: { FIRSTNAME: 'Sam', LASTNAME: 'Standard' } } ] }");
        }

        internal static void ContactField(JObject db, string column, string display, string type = "Character")
        {
            ((JArray)db["ContactFields"]).Add(new JObject { ["TableName"] = "TBL_CONTACT", ["ColumnName"] = column, ["DisplayName"] = display, ["Type"] = type });
        }

        /// <summary>Adds a contact with the values given as JSON; returns its ID.</summary>
        internal static string Contact(JObject db, string values)
        {
            string id = Guid.NewGuid().ToString();
            ((JArray)db["Contacts"]).Add(new JObject { ["ID"] = id, ["Values"] = JObject.Parse(values) });
            return id;
        }

        /// <summary>Adds a custom table; a field is "Display Name" or "Display Name:Type".</summary>
        internal static void Table(JObject db, string name, params string[] fields)
        {
            JArray tables = (JArray)(db["CustomTables"] ?? (db["CustomTables"] = new JArray()));
            tables.Add(new JObject
            {
                ["Name"] = name,
                ["Rows"] = new JArray(),
                ["Fields"] = new JArray(fields.Select(f => new JObject { ["ColumnName"] = f.Split(':')[0], ["DisplayName"] = f.Split(':')[0], ["Type"] = f.Contains(":") ? f.Split(':')[1] : "Character" }))
            });
        }

        /// <summary>Adds a row, linked to the contacts, with the values given as JSON; returns its ID.</summary>
        internal static string Row(JObject db, string table, string values, params string[] contacts)
        {
            string id = Guid.NewGuid().ToString();
            Rows(db, table).Add(new JObject { ["ID"] = id, ["Contacts"] = new JArray(contacts), ["Values"] = JObject.Parse(values) });
            return id;
        }

        internal static JArray Rows(JObject db, string table)
        {
            return (JArray)db["CustomTables"].Single(t => (string)t["Name"] == table)["Rows"];
        }

        /// <summary>The database as the stand-in wrote it back.</summary>
        internal static JObject Saved(ActApplication app)
        {
            return JObject.Parse(File.ReadAllText(app.PADFileToOpen));
        }

        internal static JToken Values(JObject db, string contactId)
        {
            return db["Contacts"].Single(c => (string)c["ID"] == contactId)["Values"];
        }

        internal static string Write(object database)
        {
            string path = Path.Combine(Path.GetTempPath(), "norvovo-test-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(path, JsonConvert.SerializeObject(database));
            return path;
        }

        /// <summary>Creates the CRM window, loads the add-in and logs the user on; the database is made here or is a file already written.</summary>
        internal static ActApplication Start(object database, string user = "Chris Admin")
        {
            ActApplication app = new ActApplication();
            new NorvoVo.Host.MainClass().OnLoad(app);
            app.LogOn(database as string ?? Write(database), user);
            return app;
        }

        /// <summary>Narrows the current lookup to the contacts of those IDs.</summary>
        internal static void Lookup(ActApplication app, params string[] ids)
        {
            app.ApplicationState.CurrentContactList = new Act.Framework.Contacts.ContactList(app.ApplicationState.CurrentContactList.Where(c => ids.Contains(c.ID.ToString())).ToList());
        }

        /// <summary>One dialog of a script: the kind of form it waits for and what the user does there.</summary>
        internal class Step
        {
            public string Form;
            public Action<Form> Act;
        }

        private static Timer script;

        /// <summary>The texts of the message boxes the scripts answered, in order.</summary>
        internal static readonly List<string> Messages = new List<string>();

        internal static Step On<T>(Action<T> act) where T : Form
        {
            return new Step { Form = typeof(T).Name, Act = f => act((T)f) };
        }

        /// <summary>Reads a message box and clicks its button for the answer, as a user would.</summary>
        internal static Step Reply(DialogResult answer)
        {
            return new Step
            {
                Form = "MessageBoxForm",
                Act = f =>
                {
                    Messages.Add(f.Text + ": " + f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                    f.Controls.OfType<Button>().First(b => b.Text == answer.ToString()).PerformClick();
                }
            };
        }

        /// <summary>
        /// Answers the dialogs a job opens, in order, while the job's own dialog loop runs. A dialog
        /// the script does not expect is recorded in Messages and closed, so a test cannot hang.
        /// </summary>
        internal static void Script(params Step[] steps)
        {
            Queue<Step> queue = new Queue<Step>(steps);
            HashSet<Form> handled = new HashSet<Form>();
            int waited = 0;
            Messages.Clear();
            if (script != null)
                script.Stop();
            Timer timer = script = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !handled.Contains(f));
                if (form == null)
                {
                    // The jobs open their dialogs while they run, so with nothing left to answer
                    // and no dialog open the job is over.
                    if (queue.Count == 0)
                        timer.Stop();
                    return;
                }
                if (queue.Count > 0 && form.GetType().Name == queue.Peek().Form)
                {
                    handled.Add(form);
                    waited = 0;
                    // Run from the message queue, not inside the tick, so a dialog the step opens
                    // still gets the timer's ticks.
                    Step step = queue.Dequeue();
                    form.BeginInvoke((Action)(() =>
                    {
                        try
                        {
                            step.Act(form);
                        }
                        catch (Exception ex)
                        {
                            Messages.Add("failed in " + form.GetType().Name + ": " + ex);
                            form.Close();
                        }
                    }));
                }
                else if (++waited > 100 && !form.GetType().Name.Contains("Progress"))
                {
                    Messages.Add("unexpected " + form.GetType().Name + ": " + form.Text);
                    form.Close();
                }
            };
            timer.Start();
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>Calls a method, private ones too, as the code behind a licence check would.</summary>
        internal static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, All).Invoke(target, args);
        }

        /// <summary>A handler on a method of the target, private ones too, as the code would attach it.</summary>
        internal static T Handler<T>(object target, string method)
        {
            return (T)(object)Delegate.CreateDelegate(typeof(T), target, method);
        }

        internal static object Get(object target, string field)
        {
            return target.GetType().GetField(field, All).GetValue(target);
        }

        internal static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, All).SetValue(target, value);
        }
    }
}
