// Stand-in for the CRM SDK's companies, picklists, filters and supplemental-file folders, part of
// stubs/Act, over the JSON database in Database.cs.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Act.Framework.ComponentModel;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;

namespace Act.Framework
{
    public interface IFilterCriteria
    {
    }

    /// <summary>Compares a field's value as text, ignoring case; Like takes % for any text.</summary>
    public class ComparisonFilterCriteria : IFilterCriteria
    {
        public enum Operation
        {
            Equals = 0,
            Equal = 0,
            Like = 1
        }

        private readonly MutableEntityFieldDescriptor field;
        private readonly Operation operation;
        private readonly object value;

        public ComparisonFilterCriteria(MutableEntityFieldDescriptor field, Operation operation, object value)
        {
            this.field = field;
            this.operation = operation;
            this.value = value;
        }

        internal bool Matches(Entity entity)
        {
            string text = FieldText.Of(field.GetValue(entity));
            string wanted = FieldText.Of(value);
            if (operation == Operation.Like)
                return Regex.IsMatch(text, "^" + Regex.Escape(wanted).Replace("%", ".*") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return string.Equals(text, wanted, StringComparison.OrdinalIgnoreCase);
        }
    }
}

namespace Act.Framework.ComponentModel
{
    internal static class FieldText
    {
        internal static string Of(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
        }
    }
}

namespace Act.Shared.Collections
{
    public class SortCriteria
    {
    }
}

namespace Act.Framework.Companies
{
    public class Company : MutableEntity
    {
    }

    public class CompanyList : System.Collections.Generic.List<Company>
    {
    }

    public class CompanyManager
    {
        private readonly ActFramework framework;

        internal CompanyManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public CompanyList GetCompaniesByID(Act.Shared.Collections.SortCriteria[] sortCriteria, Guid[] ids)
        {
            CompanyList companies = new CompanyList();
            companies.AddRange(framework.Db.Companies.Where(r => ids.Contains(r.ID)).Select(r => new Company { Record = r, Framework = framework }));
            return companies;
        }
    }
}

namespace Act.Framework.PickLists
{
    public class PickListItem
    {
        public object Value { get; internal set; }
    }

    public class PickList
    {
        public PickListItem[] Items { get; internal set; }
    }

    public class PickListManager
    {
        private readonly ActFramework framework;

        internal PickListManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public PickList GetPickListByName(string name)
        {
            DbPickList list = framework.Db.PickLists.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
            return list == null ? null : new PickList { Items = list.Items.Select(i => new PickListItem { Value = i }).ToArray() };
        }
    }
}

namespace Act.Framework.SupplementalFiles
{
    public enum SupplementalType
    {
        Documents = 0,
        Misc = 1,
        stOther = 2,
        Layouts = 3,
        PublicAppData = 4,
        AppDesignerFiles = 5
    }

    /// <summary>The workgroup's folders sit beside the database file, one per type.</summary>
    public class SupplementalFileLocation
    {
        private readonly ActFramework framework;

        internal SupplementalFileLocation(ActFramework framework)
        {
            this.framework = framework;
        }

        public string GetTypePath(SupplementalType type, bool create)
        {
            string path = Path.Combine(Path.ChangeExtension(framework.Db.Path, null) + "-files", type.ToString());
            if (create)
                Directory.CreateDirectory(path);
            return path;
        }
    }

    public class SupplementalFileManager
    {
        internal SupplementalFileManager(ActFramework framework)
        {
            Workgroup = new SupplementalFileLocation(framework);
        }

        public SupplementalFileLocation Workgroup { get; private set; }
    }
}
