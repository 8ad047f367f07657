// Stand-in for the CRM SDK's custom tables, part of stubs/Act: each custom table of the JSON
// database has rows that are linked to contacts and companies.
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;

namespace Act.Framework.CustomEntities
{
    public abstract class CustomEntity : MutableEntity
    {
        internal DbTable Table;

        public FieldValues CustomEntityFields
        {
            get { return new FieldValues(this); }
        }

        /// <summary>The row's fields by name, as the name type says.</summary>
        public class FieldValues
        {
            private readonly CustomEntity entity;

            internal FieldValues(CustomEntity entity)
            {
                this.entity = entity;
            }

            public object this[string name, FieldNameType nameType]
            {
                get { return FindField(entity.Table, name, nameType).GetValue(entity); }
                set { FindField(entity.Table, name, nameType).SetValue(entity, value); }
            }
        }

        /// <summary>The table's field of that display name or column name, as the name type says, ignoring case; null when none.</summary>
        internal static MutableEntityFieldDescriptor FindField(DbTable table, string name, FieldNameType nameType)
        {
            DbField field = table.Fields.FirstOrDefault(f => string.Equals(nameType == FieldNameType.Display ? f.DisplayName : f.ColumnName, name, StringComparison.OrdinalIgnoreCase));
            return field == null ? null : new MutableEntityFieldDescriptor(field);
        }

        public override void Update()
        {
            if (!Table.Rows.Contains(Record))
                Table.Rows.Add(Record);
            base.Update();
        }
    }

    /// <summary>A row of a custom table that is linked to contacts.</summary>
    public class CustomSubEntity : CustomEntity
    {
        public void SetContacts(ContactList contacts)
        {
            Record.Contacts = contacts.Select(c => c.ID).ToList();
        }

        public void SetCompanies(CompanyList companies)
        {
            Record.Companies = companies.Select(c => c.ID).ToList();
        }

        public ContactList GetContacts(SortCriteria[] sortCriteria)
        {
            return Framework.Contacts.GetContacts(Record.Contacts);
        }
    }

    public class CustomEntityList<T> : List<T>
    {
        internal CustomEntityList(IEnumerable<T> entities) : base(entities)
        {
        }
    }

    public class CustomEntityDescriptor
    {
        internal readonly DbTable Table;

        internal CustomEntityDescriptor(DbTable table)
        {
            Table = table;
        }

        public string Name
        {
            get { return Table.Name; }
        }
    }

    public class CustomEntityManager
    {
        private readonly ActFramework framework;

        internal CustomEntityManager(ActFramework framework)
        {
            this.framework = framework;
        }

        /// <summary>The custom table of that name, ignoring case, or null.</summary>
        public CustomEntityDescriptor GetEntityDescriptor(string name)
        {
            DbTable table = framework.Db.CustomTables.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
            return table == null ? null : new CustomEntityDescriptor(table);
        }

        public CustomSubEntityManager<T> GetSubEntityManager<T>(CustomEntityDescriptor descriptor) where T : CustomSubEntity, new()
        {
            return descriptor == null ? null : new CustomSubEntityManager<T>(framework, descriptor.Table);
        }
    }

    public class CustomSubEntityManager<T> where T : CustomSubEntity, new()
    {
        private readonly ActFramework framework;
        private readonly DbTable table;

        internal CustomSubEntityManager(ActFramework framework, DbTable table)
        {
            this.framework = framework;
            this.table = table;
        }

        private CustomEntityList<T> Rows(Func<DbRecord, bool> where, IFilterCriteria[] filters)
        {
            return new CustomEntityList<T>(table.Rows.Where(where)
                .Select(r => new T { Record = r, Framework = framework, Table = table })
                .Where(e => filters == null || filters.All(f => ((ComparisonFilterCriteria)f).Matches(e))));
        }

        /// <summary>A new row; it joins the table when it is updated.</summary>
        public T CreateCustomEntity()
        {
            return new T { Framework = framework, Table = table, IsNew = true };
        }

        public void DeleteCustomEntity(T entity)
        {
            table.Rows.Remove(entity.Record);
            framework.Db.Save();
        }

        public CustomEntityList<T> GetCustomEntities(SortCriteria[] sortCriteria, IFilterCriteria[] filters)
        {
            return Rows(r => true, filters);
        }

        public CustomEntityList<T> GetCustomEntitiesByID(SortCriteria[] sortCriteria, Guid[] ids)
        {
            return Rows(r => ids.Contains(r.ID), null);
        }

        /// <summary>The rows linked to the contact.</summary>
        public CustomEntityList<T> GetCustomSubEntities(Contact contact, SortCriteria[] sortCriteria, IFilterCriteria[] filters = null)
        {
            return Rows(r => r.Contacts.Contains(contact.ID), filters);
        }

        public MutableEntityFieldDescriptor[] GetCustomEntityFieldDescriptors()
        {
            return table.Fields.Select(f => new MutableEntityFieldDescriptor(f)).ToArray();
        }

        public MutableEntityFieldDescriptor[] GetMutableEntityFieldDescriptors()
        {
            return GetCustomEntityFieldDescriptors();
        }

        public MutableEntityFieldDescriptor GetCustomEntityFieldDescriptor(string name, FieldNameType nameType)
        {
            return CustomEntity.FindField(table, name, nameType);
        }

        public MutableEntityFieldDescriptor GetMutableEntityFieldDescriptor(string name, FieldNameType nameType)
        {
            return GetCustomEntityFieldDescriptor(name, nameType);
        }
    }
}
