// Stand-in for the CRM SDK's histories and activity types, and for the attribute that marks the
// controls a layout may hold; part of stubs/Act.
using System;
using System.Drawing;
using System.Linq;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;

namespace Act.Framework.Histories
{
    public enum HistoryClearType
    {
        CreationDateDaily,
        CreationDateMonthly
    }

    /// <summary>A history type to be created together with a custom activity type.</summary>
    public class BareCustomHistoryType
    {
        public BareCustomHistoryType(string name, string description, HistoryClearType clearType, bool isDefault)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class HistoryType
    {
        public string Name { get; internal set; }
    }

    /// <summary>A history of a contact: its type, regarding and details, kept in the database's Histories.</summary>
    public class History : MutableEntity
    {
        public override void Update()
        {
            if (!Framework.Db.Histories.Contains(Record))
                Framework.Db.Histories.Add(Record);
            base.Update();
        }
    }

    public class HistoryManager
    {
        private readonly ActFramework framework;

        internal HistoryManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public HistoryType GetHistoryType(string name)
        {
            return framework.Db.HistoryTypes.Contains(name, StringComparer.OrdinalIgnoreCase) ? new HistoryType { Name = name } : null;
        }

        public History CreateHistory(Contact contact, Guid activityId, HistoryType type, bool isPrivate, DateTime start, DateTime end, string regarding, string details)
        {
            History history = new History { Framework = framework, IsNew = true };
            history.Record.Contacts.Add(contact.ID);
            history.Record.Values["Type"] = type.Name;
            history.Record.Values["Regarding"] = regarding;
            history.Record.Values["Details"] = details;
            history.Record.Values["Date"] = start;
            return history;
        }
    }
}

namespace Act.Framework.Activities
{
    public class ActivityManager
    {
        private readonly ActFramework framework;

        internal ActivityManager(ActFramework framework)
        {
            this.framework = framework;
        }

        /// <summary>Adds the activity type and its history types to the database.</summary>
        public void InsertCustomActivityType(string name, string description, Bitmap image, bool isDefault, Act.Framework.Histories.BareCustomHistoryType[] historyTypes)
        {
            framework.Db.ActivityTypes.Add(name);
            framework.Db.HistoryTypes.AddRange(historyTypes.Select(t => t.Name));
            framework.Db.Save();
        }
    }
}

namespace Act.Shared.ComponentModel
{
    /// <summary>Marks a control that a layout of the CRM may hold.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CustomControlAttribute : Attribute
    {
        public CustomControlAttribute(bool isCustomControl)
        {
        }
    }
}

namespace Act.Shared.Collections.Specialized
{
    /// <summary>Holds the namespace that the controls library (003) names.</summary>
    internal static class Namespace
    {
    }
}
