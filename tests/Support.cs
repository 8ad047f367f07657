using System;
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

        internal static string Write(object database)
        {
            string path = Path.Combine(Path.GetTempPath(), "norvovo-test-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(path, JsonConvert.SerializeObject(database));
            return path;
        }

        /// <summary>Creates the CRM window, loads the add-in and logs the user on.</summary>
        internal static ActApplication Start(object database, string user = "Chris Admin")
        {
            ActApplication app = new ActApplication();
            new NorvoVo.Host.MainClass().OnLoad(app);
            app.LogOn(Write(database), user);
            return app;
        }

        /// <summary>Runs the action on the first shown form of type T, once the dialog loop runs.</summary>
        internal static void When<T>(Action<T> action) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                timer.Stop();
                action(form);
            };
            timer.Start();
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        internal static object Call(object target, string method, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            return type.GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                .Invoke(target is Type ? null : target, args);
        }
    }
}
