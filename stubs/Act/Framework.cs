// Stand-in for the CRM SDK's framework object, part of stubs/Act: the logged-on user, roles and
// users, over the JSON database in Database.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Activities;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Histories;
using Act.Framework.PickLists;
using Act.Framework.Roles;
using Act.Framework.SupplementalFiles;
using Act.Framework.Users;

namespace Act.Framework
{
    public class ActFramework
    {
        internal readonly DbFile Db;

        internal ActFramework(DbFile db, string userLogOn)
        {
            Db = db;
            Roles = new RoleManager();
            Contacts = new ContactManager(this);
            Users = new UserManager(this);
            Companies = new CompanyManager(this);
            CustomEntities = new CustomEntityManager(this);
            PickLists = new PickListManager(this);
            Histories = new HistoryManager(this);
            Activities = new ActivityManager(this);
            SupplementalFileManager = new SupplementalFileManager(this);
            Database = new Act.Framework.Database.DatabaseManager();
            Fields = new Act.Framework.Database.FieldManager(this);
            SynchronizationManager = new Act.Framework.Database.SynchronizationManager();
            CurrentUser = Users.Users.First(u => string.Equals(u.UserLogOn, userLogOn, StringComparison.OrdinalIgnoreCase));
        }

        public User CurrentUser { get; private set; }
        public RoleManager Roles { get; private set; }
        public UserManager Users { get; private set; }
        public ContactManager Contacts { get; private set; }
        public CompanyManager Companies { get; private set; }
        public CustomEntityManager CustomEntities { get; private set; }
        public PickListManager PickLists { get; private set; }
        public HistoryManager Histories { get; private set; }
        public ActivityManager Activities { get; private set; }
        public SupplementalFileManager SupplementalFileManager { get; private set; }
        public Act.Framework.Database.DatabaseManager Database { get; private set; }
        public Act.Framework.Database.FieldManager Fields { get; private set; }
        public Act.Framework.Database.SynchronizationManager SynchronizationManager { get; private set; }

        /// <summary>The database's name: its file's name without the extension.</summary>
        public string CurrentDatabase
        {
            get { return System.IO.Path.GetFileNameWithoutExtension(Db.Path); }
        }
    }
}

namespace Act.Framework.Roles
{
    public class Role
    {
        internal Role(int id, string name)
        {
            RoleID = id;
            Name = name;
        }

        public int RoleID { get; private set; }
        public string Name { get; private set; }
    }

    /// <summary>The CRM's fixed roles; a role is looked up by name or ID and is always the same object.</summary>
    public class RoleManager
    {
        private readonly Role[] roles = { new Role(1, "Administrator"), new Role(2, "Manager"), new Role(3, "Standard"), new Role(4, "Restricted"), new Role(5, "Browse") };

        public Role Role_Administrator
        {
            get { return roles[0]; }
        }

        public Role GetRole(int roleID)
        {
            return Array.Find(roles, r => r.RoleID == roleID);
        }

        internal Role GetRole(string name)
        {
            return Array.Find(roles, r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}

namespace Act.Framework.Users
{
    public class User
    {
        public string UserLogOn { get; internal set; }
        public Act.Framework.Roles.Role Role { get; internal set; }
        public Contact Contact { get; internal set; }
    }

    public class UserManager
    {
        internal UserManager(ActFramework framework)
        {
            Users = framework.Db.Users.Select(u => new User { UserLogOn = u.UserLogOn, Role = framework.Roles.GetRole(u.Role), Contact = framework.Contacts.Find(u.ContactID) }).ToArray();
        }

        public User[] Users { get; private set; }
    }
}
