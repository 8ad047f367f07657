using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Framework.SupplementalFiles;
using Act.Shared.Collections;
using Act.UI;
using Excel = Microsoft.Office.Interop.Excel;

namespace NorvoVo.Insurance
{
    /// <summary>
    /// Maps the sheet's columns (named by its first row) to contact fields or to fields of the
    /// custom table, then imports every further row. With contact fields mapped, each row is a
    /// contact, and the table's fields go to that contact's row of the table; without, each row is
    /// a row of the table linked to the current contact. The map is saved and offered again on the
    /// next import into the same table.
    /// </summary>
    public class ExcelImportForm : Form
    {
        private const string ContactPrefix = "Contact: ";
        private static readonly string[] DupeActions = { "Skip", "Update", "Add" };

        public ActFramework _actFwk;
        public CustomSubEntityManager<CustomSubEntity> _customTable;
        public Excel.Worksheet sheet;

        private readonly Dictionary<string, MutableEntityFieldDescriptor> targets = new Dictionary<string, MutableEntityFieldDescriptor>();
        private readonly List<ComboBox> columnMaps = new List<ComboBox>();
        private string[] headers;

        private Panel pnlMap;
        private GroupBox grpDupes;
        private CheckBox ckbDupeChecking;
        private ComboBox cbFirstMatch;
        private ComboBox cbSecondMatch;
        private ComboBox cbThirdMatch;
        private ComboBox cbDupeAction;
        private Button btnImport;
        private Button btnCancel;

        public ExcelImportForm()
        {
            InitializeComponent();
        }

        /// <summary>One map file per custom table, in the workgroup's documents folder.</summary>
        private string MapPath
        {
            get
            {
                string table = _customTable.GetCustomEntityFieldDescriptors().Select(f => f.TableName).FirstOrDefault();
                return Path.Combine(_actFwk.SupplementalFileManager.Workgroup.GetTypePath(SupplementalType.Documents, true), "ImportMap." + table + ".json");
            }
        }

        private static void Choose(ComboBox comboBox, string item)
        {
            comboBox.SelectedIndex = Math.Max(0, comboBox.Items.IndexOf(item ?? ""));
        }

        private void ExcelImportForm_Load(object sender, EventArgs e)
        {
            foreach (ContactFieldDescriptor field in _actFwk.Contacts.GetContactFieldDescriptors())
                targets[ContactPrefix + field.DisplayName] = field;
            foreach (MutableEntityFieldDescriptor field in _customTable.GetCustomEntityFieldDescriptors())
                targets[field.TableName + ": " + field.DisplayName] = field;
            object[] choices = new[] { "" }.Concat(targets.Keys).ToArray();
            ImportMap map = new FieldMapManager().LoadConfig(MapPath) ?? new ImportMap();

            headers = Enumerable.Range(1, sheet.UsedRange.Columns.Count).Select(c => Convert.ToString(((Excel.Range)sheet.Cells[1, c]).Value2)).ToArray();
            for (int c = 0; c < headers.Length; c++)
            {
                ComboBox comboBox = new ComboBox { Name = "cbMap" + c, DropDownStyle = ComboBoxStyle.DropDownList, Bounds = new System.Drawing.Rectangle(180, 6 + 28 * c, 260, 21) };
                comboBox.Items.AddRange(choices);
                FieldMap saved = map.FieldMapList.FirstOrDefault(f => f.ExcelField == headers[c]);
                Choose(comboBox, saved == null ? "" : saved.ActField);
                pnlMap.Controls.Add(new Label { Text = headers[c], Bounds = new System.Drawing.Rectangle(6, 9 + 28 * c, 170, 18) });
                pnlMap.Controls.Add(comboBox);
                columnMaps.Add(comboBox);
            }
            foreach (ComboBox comboBox in new[] { cbFirstMatch, cbSecondMatch, cbThirdMatch })
                comboBox.Items.AddRange(choices);
            Choose(cbFirstMatch, map.FirstMatch);
            Choose(cbSecondMatch, map.SecondMatch);
            Choose(cbThirdMatch, map.ThirdMatch);
            ckbDupeChecking.Checked = map.EnableDupeChecking;
            Choose(cbDupeAction, map.DupeAction);
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            ImportMap map = new ImportMap
            {
                FirstMatch = cbFirstMatch.Text,
                SecondMatch = cbSecondMatch.Text,
                ThirdMatch = cbThirdMatch.Text,
                EnableDupeChecking = ckbDupeChecking.Checked,
                DupeAction = cbDupeAction.Text
            };
            for (int c = 0; c < headers.Length; c++)
            {
                if (columnMaps[c].Text != "")
                    map.FieldMapList.Add(new FieldMap { ExcelField = headers[c], ActField = columnMaps[c].Text });
            }
            new FieldMapManager().SaveConfig(map, MapPath);

            bool toContacts = map.FieldMapList.Any(f => f.ActField.StartsWith(ContactPrefix));
            Contact current = ActApplication.Instance.ApplicationState.CurrentContact;
            int added = 0, updated = 0, skipped = 0;
            for (int r = 2; r <= sheet.UsedRange.Rows.Count; r++)
            {
                Dictionary<string, object> values = map.FieldMapList.ToDictionary(f => f.ActField, f => ((Excel.Range)sheet.Cells[r, Array.IndexOf(headers, f.ExcelField) + 1]).Value2);
                MutableEntity duplicate = map.EnableDupeChecking ? FindDuplicate(map, values, toContacts, current) : null;
                if (duplicate != null && map.DupeAction == "Skip")
                {
                    skipped++;
                    continue;
                }
                // "Add" imports a duplicate as a new record.
                if (duplicate != null && map.DupeAction == "Update")
                    updated++;
                else
                {
                    duplicate = null;
                    added++;
                }

                Contact contact = current;
                CustomSubEntity row = toContacts ? null : (CustomSubEntity)duplicate;
                if (toContacts)
                {
                    contact = (Contact)duplicate ?? _actFwk.Contacts.CreateContact();
                    Write(contact, values, true);
                    contact.Update();
                    row = _customTable.GetCustomSubEntities(contact, new SortCriteria[0]).FirstOrDefault();
                }
                if (values.Keys.Any(k => !k.StartsWith(ContactPrefix)))
                {
                    if (row == null)
                    {
                        row = _customTable.CreateCustomEntity();
                        row.SetContacts(_actFwk.Contacts.GetContactAsContactList(contact));
                    }
                    Write(row, values, false);
                    row.Update();
                }
            }
            MessageBox.Show(added + " added, " + updated + " updated, " + skipped + " skipped.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
        }

        private void Write(MutableEntity entity, Dictionary<string, object> values, bool contactFields)
        {
            foreach (KeyValuePair<string, object> value in values.Where(v => v.Key.StartsWith(ContactPrefix) == contactFields))
                targets[value.Key].SetValue(entity, value.Value);
        }

        /// <summary>
        /// The first record of the kind being imported whose match fields all hold the row's values,
        /// ignoring case. Only mapped match fields of that kind with a value in the row count; with
        /// none, nothing is a duplicate.
        /// </summary>
        private MutableEntity FindDuplicate(ImportMap map, Dictionary<string, object> values, bool toContacts, Contact current)
        {
            IFilterCriteria[] filters = new[] { map.FirstMatch, map.SecondMatch, map.ThirdMatch }
                .Where(m => !string.IsNullOrEmpty(m) && m.StartsWith(ContactPrefix) == toContacts && values.ContainsKey(m) && !string.IsNullOrEmpty(Convert.ToString(values[m])))
                .Select(m => (IFilterCriteria)new ComparisonFilterCriteria(targets[m], ComparisonFilterCriteria.Operation.Equals, values[m])).ToArray();
            if (filters.Length == 0)
                return null;
            if (toContacts)
                return _actFwk.Contacts.GetContacts(new SortCriteria[0], filters).FirstOrDefault();
            return _customTable.GetCustomSubEntities(current, new SortCriteria[0], filters).FirstOrDefault();
        }

        private void InitializeComponent()
        {
            this.pnlMap = new System.Windows.Forms.Panel();
            this.grpDupes = new System.Windows.Forms.GroupBox();
            this.ckbDupeChecking = new System.Windows.Forms.CheckBox();
            this.cbFirstMatch = new System.Windows.Forms.ComboBox();
            this.cbSecondMatch = new System.Windows.Forms.ComboBox();
            this.cbThirdMatch = new System.Windows.Forms.ComboBox();
            this.cbDupeAction = new System.Windows.Forms.ComboBox();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.pnlMap.AutoScroll = true;
            this.pnlMap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMap.Location = new System.Drawing.Point(12, 12);
            this.pnlMap.Name = "pnlMap";
            this.pnlMap.Size = new System.Drawing.Size(470, 200);
            this.ckbDupeChecking.AutoSize = true;
            this.ckbDupeChecking.Location = new System.Drawing.Point(10, 20);
            this.ckbDupeChecking.Name = "ckbDupeChecking";
            this.ckbDupeChecking.Text = "Check for duplicates by these fields:";
            this.cbFirstMatch.Name = "cbFirstMatch";
            this.cbSecondMatch.Name = "cbSecondMatch";
            this.cbThirdMatch.Name = "cbThirdMatch";
            this.cbDupeAction.Name = "cbDupeAction";
            this.cbDupeAction.Items.AddRange(DupeActions);
            int top = 46;
            foreach (System.Windows.Forms.ComboBox comboBox in new[] { this.cbFirstMatch, this.cbSecondMatch, this.cbThirdMatch, this.cbDupeAction })
            {
                comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                comboBox.Location = new System.Drawing.Point(10, top);
                comboBox.Size = new System.Drawing.Size(260, 21);
                this.grpDupes.Controls.Add(comboBox);
                top += 28;
            }
            this.grpDupes.Controls.Add(this.ckbDupeChecking);
            this.grpDupes.Location = new System.Drawing.Point(12, 220);
            this.grpDupes.Name = "grpDupes";
            this.grpDupes.Size = new System.Drawing.Size(470, 160);
            this.grpDupes.Text = "Duplicates (the last box: what to do with one)";
            this.btnImport.Location = new System.Drawing.Point(326, 390);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 23);
            this.btnImport.Text = "Import";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(407, 390);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(494, 425);
            this.Controls.Add(this.pnlMap);
            this.Controls.Add(this.grpDupes);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExcelImportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import from Excel";
            this.Load += new System.EventHandler(this.ExcelImportForm_Load);
            this.ResumeLayout(false);
        }
    }
}
