// Stand-in for the CRM SDK's entities and field descriptors, part of stubs/Act. An entity is a
// view over one record of the JSON database; each contact is one object for the whole session, so
// handlers attached to its field changes see every change made to it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Act.Framework;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;

namespace Act.Framework.Entities
{
    public abstract class Entity
    {
        internal DbRecord Record = new DbRecord();
        internal ActFramework Framework;

        public Guid ID
        {
            get { return Record.ID; }
        }
    }
}

namespace Act.Framework.MutableEntities
{
    public abstract class MutableEntity : Entity
    {
        private readonly FieldCollection fields = new FieldCollection();

        public FieldCollection Fields
        {
            get { return fields; }
        }

        public bool IsNew { get; internal set; }

        /// <summary>Stores the record: a new one joins its table, then the database file is written.</summary>
        public virtual void Update()
        {
            IsNew = false;
            Framework.Db.Save();
        }

        public class FieldCollection
        {
            public delegate void FieldChangedHandler(string fieldName);

            public event FieldChangedHandler FieldChanged;

            internal void OnFieldChanged(string fieldName)
            {
                if (FieldChanged != null)
                    FieldChanged(fieldName);
            }
        }
    }

    public enum FieldNameType
    {
        Column = 0,
        Table = 1,
        Display = 2
    }

    public class MutableEntityFieldDescriptor
    {
        internal readonly DbField Field;

        internal MutableEntityFieldDescriptor(DbField field)
        {
            Field = field;
        }

        public string DisplayName
        {
            get { return Field.DisplayName; }
        }

        public string TableName
        {
            get { return Field.TableName; }
        }

        public string ColumnName
        {
            get { return Field.ColumnName; }
        }

        /// <summary>A Yes/No field reads false and a decimal field a number when unset or stored as text.</summary>
        public object GetValue(Entity entity)
        {
            object value;
            entity.Record.Values.TryGetValue(ColumnName, out value);
            if (Field.Type == "YesNo")
                return value != null && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
            if (Field.Type == "Decimal" && value != null)
                return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            return value;
        }

        /// <summary>Writes the value and raises the entity's FieldChanged with TABLE.COLUMN.</summary>
        public void SetValue(Entity entity, object value)
        {
            entity.Record.Values[ColumnName] = value;
            MutableEntity mutable = entity as MutableEntity;
            if (mutable != null)
                mutable.Fields.OnFieldChanged(TableName + "." + ColumnName);
        }
    }
}

namespace Act.Framework.Contacts
{
    public class ContactFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal ContactFieldDescriptor(DbField field) : base(field)
        {
        }
    }

    public class Contact : MutableEntity
    {
        private string Text(string column)
        {
            object value;
            Record.Values.TryGetValue(column, out value);
            return value == null ? null : value.ToString();
        }

        public string FirstName
        {
            get { return Text("FIRSTNAME"); }
        }

        public string LastName
        {
            get { return Text("LASTNAME"); }
        }

        public string Company
        {
            get { return Text("COMPANYNAME"); }
        }

        public Guid CompanyID
        {
            get { return Record.CompanyID; }
        }

        public override void Update()
        {
            if (!Framework.Db.Contacts.Contains(Record))
                Framework.Db.Contacts.Add(Record);
            base.Update();
        }

        /// <summary>The contact's full name: first and last name joined by a space.</summary>
        public override string ToString()
        {
            return ((FirstName ?? "") + " " + (LastName ?? "")).Trim();
        }
    }

    public class ContactList : List<Contact>
    {
        public ContactList()
        {
        }

        public ContactList(IEnumerable<Contact> contacts) : base(contacts)
        {
        }
    }

    public class ContactManager
    {
        private readonly Dictionary<Guid, Contact> contacts = new Dictionary<Guid, Contact>();
        private readonly DbFile db;
        private readonly ActFramework framework;

        internal ContactManager(ActFramework framework)
        {
            this.framework = framework;
            db = framework.Db;
            foreach (DbRecord record in db.Contacts)
                contacts[record.ID] = new Contact { Record = record, Framework = framework };
        }

        internal Contact Find(Guid id)
        {
            Contact contact;
            contacts.TryGetValue(id, out contact);
            return contact;
        }

        internal ContactList GetContacts(IEnumerable<Guid> ids = null)
        {
            return new ContactList(ids == null ? contacts.Values : ids.Select(Find).Where(c => c != null));
        }

        /// <summary>The stored contacts that pass every filter.</summary>
        public ContactList GetContacts(Act.Shared.Collections.SortCriteria[] sortCriteria, IFilterCriteria[] filters)
        {
            return new ContactList(GetContacts().Where(c => !c.IsNew && filters.All(f => ((ComparisonFilterCriteria)f).Matches(c))));
        }

        /// <summary>A new contact; it is stored when it is updated.</summary>
        public Contact CreateContact()
        {
            Contact contact = new Contact { Framework = framework, IsNew = true };
            contacts[contact.ID] = contact;
            return contact;
        }

        public ContactFieldDescriptor[] GetContactFieldDescriptors()
        {
            return db.ContactFields.Select(f => new ContactFieldDescriptor(f)).ToArray();
        }

        /// <summary>Finds a field by its column name or its TABLE.COLUMN name, ignoring case.</summary>
        public ContactFieldDescriptor GetContactFieldDescriptor(string name, bool realName)
        {
            return GetContactFieldDescriptors().FirstOrDefault(f => string.Equals(f.ColumnName, name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(f.TableName + "." + f.ColumnName, name, StringComparison.OrdinalIgnoreCase));
        }

        public ContactList GetContactAsContactList(Contact contact)
        {
            return new ContactList { contact };
        }
    }
}
