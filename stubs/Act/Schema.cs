// Stand-in for the CRM SDK's schema calls, part of stubs/Act: the database lock and the contact
// fields that a schema change adds or alters; fields are saved only while the database is locked.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Act.Framework.Database
{
    public enum DatabaseLockReason
    {
        SchemaChange = 4
    }

    public enum RecordType
    {
        Contact = 0
    }

    public enum FieldDataType
    {
        Character = 0,
        Calculated = 7,
        Memo = 10
    }

    public enum FieldProperty
    {
        Mask = 5
    }

    public class MaskAttribute
    {
        public MaskAttribute(string mask)
        {
            Mask = mask;
        }

        public string Mask { get; private set; }
    }

    public class FieldDescriptor
    {
        internal readonly DbField Field;

        public FieldDescriptor(string name, RecordType recordType, FieldDataType dataType)
            : this(new DbField { TableName = "TBL_CONTACT", DisplayName = name, Type = dataType.ToString() })
        {
        }

        internal FieldDescriptor(DbField field)
        {
            Field = field;
            Attributes = new Dictionary<FieldProperty, object>();
        }

        public string Name
        {
            get { return Field.DisplayName; }
        }

        /// <summary>Given when the field is saved.</summary>
        public string ColumnName
        {
            get { return Field.ColumnName; }
        }

        public bool IsCalculated { get; set; }
        public string ColumnCalDefinition { get; set; }
        public string ColumnCalDisplay { get; set; }
        public Dictionary<FieldProperty, object> Attributes { get; private set; }
    }

    public class DatabaseManager
    {
        internal bool Locked;

        public void LockDatabase(DatabaseLockReason reason)
        {
            Locked = true;
        }

        public void UnlockDatabase()
        {
            Locked = false;
        }
    }

    public class FieldManager
    {
        private readonly ActFramework framework;

        internal FieldManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public FieldDescriptor[] GetFields(RecordType recordType)
        {
            return framework.Db.ContactFields.Select(f => new FieldDescriptor(f)).ToArray();
        }

        /// <summary>Adds a new field, with a column named after it, or stores a field's calculation and mask.</summary>
        public void Save(FieldDescriptor field)
        {
            if (!framework.Database.Locked)
                throw new InvalidOperationException("The database must be locked to change its schema.");
            if (field.Field.ColumnName == null)
            {
                field.Field.ColumnName = Regex.Replace(field.Name.ToUpperInvariant(), "[^A-Z0-9]", "_");
                framework.Db.ContactFields.Add(field.Field);
            }
            if (field.IsCalculated)
                field.Field.Calculation = field.ColumnCalDefinition + " | " + field.ColumnCalDisplay;
            object mask;
            if (field.Attributes.TryGetValue(FieldProperty.Mask, out mask))
                field.Field.Mask = ((MaskAttribute)mask).Mask;
            framework.Db.Save();
        }

        public void RefreshSchema()
        {
        }
    }

    public class SynchronizationManager
    {
        /// <summary>The stand-in's database is never a subscriber of another.</summary>
        public bool IsSubscriberDB
        {
            get { return false; }
        }
    }
}
