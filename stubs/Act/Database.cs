// Stand-in for the CRM's database, part of the stand-in SDK in stubs/Act. The database the host
// opens is a JSON file: it is read into memory at logon and written back whenever a record is
// updated. It is not the CRM's storage format.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Act.Framework
{
    internal class DbField
    {
        public string TableName;
        public string ColumnName;
        public string DisplayName;
        public string Type;
        public string Calculation;
        public string Mask;
    }

    internal class DbRecord
    {
        public Guid ID = Guid.NewGuid();
        public Guid CompanyID;
        public List<Guid> Contacts = new List<Guid>();
        public List<Guid> Companies = new List<Guid>();
        public Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
    }

    internal class DbUser
    {
        public string UserLogOn;
        public string Role;
        public Guid ContactID;
    }

    internal class DbTable
    {
        public string Name;
        public List<DbField> Fields = new List<DbField>();
        public List<DbRecord> Rows = new List<DbRecord>();
    }

    internal class DbPickList
    {
        public string Name;
        public List<string> Items = new List<string>();
    }

    internal class DbFile
    {
        public List<DbUser> Users = new List<DbUser>();
        public List<DbField> ContactFields = new List<DbField>();
        public List<DbRecord> Contacts = new List<DbRecord>();
        public List<DbRecord> Companies = new List<DbRecord>();
        public List<DbTable> CustomTables = new List<DbTable>();
        public List<DbPickList> PickLists = new List<DbPickList>();
        public List<string> ActivityTypes = new List<string>();
        public List<string> HistoryTypes = new List<string>();
        public List<DbRecord> Histories = new List<DbRecord>();
        public List<Act.UI.Designer.Layout.LayoutFileInfo> Layouts = new List<Act.UI.Designer.Layout.LayoutFileInfo>();

        [JsonIgnore]
        public string Path;

        internal static DbFile Load(string path)
        {
            DbFile db = JsonConvert.DeserializeObject<DbFile>(File.ReadAllText(path));
            db.Path = path;
            // A custom table's fields belong to that table.
            foreach (DbTable table in db.CustomTables)
                table.Fields.ForEach(f => f.TableName = f.TableName ?? table.Name);
            return db;
        }

        internal void Save()
        {
            File.WriteAllText(Path, JsonConvert.SerializeObject(this, Formatting.Indented));
        }
    }
}
