/*
 * Adds two import commands to the host's Tools menu after logon and, when one is chosen, loads an
 * Excel worksheet into a custom sub-entity table through an import form. OnActLogon looks up a
 * contact table and a policy table by entity code and registers a menu command for each lookup
 * that succeeds; the click handlers pass a target to Import. Import opens a user-chosen workbook
 * in a new Excel instance, lets the user pick a sheet when there are several, and hands that sheet
 * and the matching table to ExcelImportForm. It then closes and releases every COM object it
 * created. The IsTablesCreated flag is shared state that each lookup and GetFieldDescriptor
 * overwrite, and Import does nothing while it is false.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Act.UI;
using Act.UI.Core;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Entities;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;

using Microsoft.Office.Interop.Excel;
using System.Reflection;
using Microsoft.Win32;
using System.Drawing;
using NorvoVo.Lic;
using NorvoVo.Plugin;
using System.Data;


namespace NorvoVo.Insurance
{
    /// <summary>
    /// Keeps the host application and the looked-up tables between logon and later command clicks;
    /// ActApp must be set before OnActLogon or Dispose run, because both reach the host through it.
    /// </summary>
    public class InsruanceManager:CPlugin
    {

        #region constructors

        /// <summary>
        /// Contact table descriptor and its manager, both null until CreateSubEntityTable finds
        /// them.
        /// </summary>
        CustomEntityDescriptor ContactDescriptor = null;
        CustomSubEntityManager<CustomSubEntity> ContactCustomTable = null;

        /// <summary>
        /// Policy table descriptor and its manager, both null until CreateSubEntityTable2 finds
        /// them.
        /// </summary>
        CustomEntityDescriptor PolicyDescriptor = null;
        CustomSubEntityManager<CustomSubEntity> PolicyCustomTable = null;

        Logger _loger = null;
        /// <summary>
        /// Holds whatever the most recent lookup wrote, so its meaning changes during OnActLogon;
        /// Import reads it as the gate for any work.
        /// </summary>
        bool IsTablesCreated = false;
        public InsruanceManager()
        { 
            // Shared logger instance, used by GetFieldDescriptor and reset at the start of each
            // import.
            _loger = Logger.GetInstance;
        }

        #endregion

        #region IPlugin Methods

        private const string ToolsName = "Insurance Import";

        private ActApplication _ActApp;
        public ActApplication ActApp
        {
            get { return _ActApp; }
            set { _ActApp = value; }
        }

        public string Author
        {
            get { return "Jordan Sample"; }
        }

        public System.Windows.Forms.UserControl ConfigurationInterface
        {
            // Returning null means the plugin offers no configuration page.
            get { return null; }
        }

        public string Description
        {
            get { return "Add Insurance, Policy Module for Managing Contacts polices."; }
        }


        public string Name
        {
            get { return ToolsName; }
        }

        public string Version
        {
            get { return "1.5.0.0"; }
        }
        /// <summary>
        /// Calls RemoveAddCommand for both commands whether or not OnActLogon registered them.
        /// </summary>
        public void Dispose()
        {
            RemoveAddCommand(ActInsuranceSyncConstants.Commands.Import);
            RemoveAddCommand(ActInsuranceSyncConstants.Commands.PolicyImport);
        }

        public void InitializeUI()
        {
             
        }

        /// <summary>
        /// Without an activated license, no tables are looked up, no commands are added, and
        /// IsTablesCreated stays false.
        /// </summary>
        public void OnActLogon()
        {
            if ((QLicenseManager.GetInstance.IsLicenseActivated()) == true)
            {
                // Sets IsTablesCreated from the contact table lookup alone.
                CreateSubEntityTable();

                if (IsTablesCreated)
                {
                    // Contact import goes at position 2 of the parent menu, with a separator.
                    AddRegisterCommands(ActInsuranceSyncConstants.Commands.Import,
                                            ActInsuranceSyncConstants.Commands.ImportText,
                                            true, Resources2.ResourceProvider.GetFormIcon(),
                                            new CommandHandler(Import_Click),
                                            2);
                }

                // This runs after the contact command is registered, so IsTablesCreated holds the
                // policy table's result until the commands are added.
                CreateSubEntityTable2();

                if (IsTablesCreated)
                {
                    // Policy import goes at position 3, with no separator and the alternate icon.
                    AddRegisterCommands(ActInsuranceSyncConstants.Commands.PolicyImport,
                                           ActInsuranceSyncConstants.Commands.PolicyImportText,
                                           false, Resources2.ResourceProvider.GetAlternateFormIcon(),
                                           new CommandHandler(Policy_Import_Click),
                                           3);
                     
                }

                // Import checks this flag, so it is set when either table was found.
                IsTablesCreated = ContactCustomTable != null || PolicyCustomTable != null;
            }
        }

        /// <summary>
        /// The string argument from the host is not used; each handler only chooses the import
        /// target.
        /// </summary>
        private void Import_Click(string x)
        {
            Import(ImportTarget.Contact);
        }
        private void Policy_Import_Click(string x)
        {
            Import(ImportTarget.Policy);
        }
 

        #endregion

        #region Call Methods

        /// <summary>
        /// Compares lowercased names, so a request for "policy no" matches a field shown as "Policy
        /// No". Only the contact table is searched. When nothing matches, it logs the name and
        /// clears IsTablesCreated, which blocks Import until the next logon.
        /// </summary>
        private MutableEntityFieldDescriptor GetFieldDescriptor(string name)
        {
            foreach (MutableEntityFieldDescriptor field in ContactCustomTable.GetMutableEntityFieldDescriptors())
            {
                if ((string)field.DisplayName.ToLower() == (string)name.ToLower())
                    return field;
            }
            _loger.Log(Resources.FieldNotFound + name);
            IsTablesCreated = false;
            return null;
        }

        /// <summary>
        /// The flag ends true only when both the descriptor and its sub-entity manager are found; a
        /// missing descriptor leaves the previous ContactCustomTable value untouched.
        /// </summary>
        private void CreateSubEntityTable()
        {
            ContactDescriptor = (CustomEntityDescriptor)ActApp.ActFramework.CustomEntities.GetEntityDescriptor(Resources.CustomEntityCode);

            if (ContactDescriptor != null)
            {
                ContactCustomTable = ActApp.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(ContactDescriptor);
                if (ContactCustomTable != null)
                    IsTablesCreated = true;
                else
                    IsTablesCreated = false;
            }
            else
                IsTablesCreated = false;
        }
        /// <summary>
        /// Works the same as CreateSubEntityTable but for the policy code, overwriting the flag the
        /// contact lookup set.
        /// </summary>
        private void CreateSubEntityTable2()
        {
            PolicyDescriptor = (CustomEntityDescriptor)ActApp.ActFramework.CustomEntities.GetEntityDescriptor(Resources.PolicyCustomEntityCode);

            if (PolicyDescriptor != null)
            {
                PolicyCustomTable = ActApp.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(PolicyDescriptor);
                if (PolicyCustomTable != null)
                    IsTablesCreated = true;
                else
                    IsTablesCreated = false;
            }
            else
                IsTablesCreated = false;
        }

        //Import
        private void Import(ImportTarget type)
        {
            // Catches anything not handled further in, including failures from the dialogs or the
            // log reset, and shows it with the ER1 message.
            try
            {
                // The log file is regenerated on every click, even when the import stops at the
                // flag check.
                _loger.RegenLogFile();
                if (IsTablesCreated)
                {
                    Contact ctt = null;
                    // An import needs a current contact; with none, the method ends without any
                    // message.
                    ctt = (Contact)ActApp.ApplicationState.CurrentContact;

                    System.Data.DataTable table = new System.Data.DataTable();
                    if (ctt != null)
                    {
                        // This only warns; execution still continues to the file dialog.
                        if (ContactCustomTable == null)
                            MessageBox.Show(Resources.EmptyContactDescriptor);

                        OpenFileForm openFileForm = new OpenFileForm();
                        if (openFileForm.ShowDialog() == DialogResult.OK)
                        {
                            string path = openFileForm.ImportPath;

                            Microsoft.Office.Interop.Excel.Application app = null;
                            Workbook workbook = null;
                            Workbooks workbooks = null;
                            Worksheet sheet = null;
                            Sheets sheets = null;

                            try
                            {
                                app = new Microsoft.Office.Interop.Excel.Application();
                                // Blocks the UI thread for 750 ms after starting Excel, before any
                                // of its properties are set.
                                Thread.Sleep(750);
                                app.DisplayAlerts = true;
                                app.ScreenUpdating = false;

                                workbooks = app.Workbooks;
                                // Every optional argument is Type.Missing, so Excel's defaults
                                // apply to the open.
                                workbook = workbooks.Open(path, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                sheets = workbook.Worksheets;

                                bool sheetSelected = true;
                                // With a single sheet the picker is skipped and sheet 1 is used
                                // directly.
                                if (sheets.Count > 1)
                                {
                                    SheetPickerForm pickSheet = new SheetPickerForm();
                                    // Excel collections start at 1. Each worksheet fetched only
                                    // for its name is released at once, so no extra references
                                    // remain.
                                    for (int i = 1; i <= sheets.Count; i++)
                                    {
                                        Worksheet st = (Worksheet)sheets[i];
                                        pickSheet.lbSheets.Items.Add(st.Name);
                                        Marshal.FinalReleaseComObject(st);
                                    }

                                    if (pickSheet.ShowDialog() == DialogResult.OK)
                                    {
                                        // The list index starts at 0, so 1 is added: the third
                                        // name, at index 2, maps to sheets[3]. With no selection
                                        // the index is -1, which gives 0; Excel rejects that, and
                                        // the error reaches the catch below.
                                        sheet = (Worksheet)sheets[pickSheet.lbSheets.SelectedIndex + 1];
                                        pickSheet.Dispose();
                                    }
                                    else
                                    {
                                        // Cancelling the picker skips the import, but the finally
                                        // block still closes the workbook and quits Excel.
                                        sheetSelected = false;
                                        pickSheet.Dispose();
                                    }
                                }
                                else
                                {
                                    sheet = (Worksheet)sheets[1];
                                }
                                

                                if (sheetSelected)
                                {
                                    ExcelImportForm ImpForm = new ExcelImportForm();
                                    ImpForm._actFwk = ActApp.ActFramework;
                                    // The target decides which table the form writes to; the form
                                    // receives whatever that field holds, even null.
                                    if (type == ImportTarget.Contact)
                                        ImpForm._customTable = ContactCustomTable;
                                    else if (type == ImportTarget.Policy)
                                        ImpForm._customTable = PolicyCustomTable;

                                    ImpForm.sheet = sheet;

                                    ImpForm.ShowDialog();

                                    // The sheet is released through the form's field once the
                                    // modal dialog has returned.
                                    Marshal.FinalReleaseComObject(ImpForm.sheet);
                                    ImpForm.Dispose();
                                }
                                Console.WriteLine(Resources.ImportingData);
                            }
                            catch (Exception ex)
                            {
                                // Errors from the Excel steps are shown here, and the finally
                                // block still cleans up afterwards.
                                MessageBox.Show(Resources.ErrorImporting + ex.ToString(), Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            finally
                            {
                                // Every cleanup failure is swallowed, so closing the workbook
                                // never raises an error to the user.
                                try
                                {
                                    // Processes pending window messages before the workbook is
                                    // closed.
                                    System.Windows.Forms.Application.DoEvents();

                                    if (workbook != null)
                                        workbook.Close(Type.Missing, Type.Missing, Type.Missing);

                                    // Releases go from the sheet objects up through the workbook
                                    // and collection to the application.
                                    if (sheets != null)
                                        Marshal.FinalReleaseComObject(sheets);
                                    if (sheet != null)
                                        Marshal.FinalReleaseComObject(sheet);

                                    if (workbook != null)
                                        Marshal.FinalReleaseComObject(workbook);
                                    if (workbooks != null)
                                        Marshal.FinalReleaseComObject(workbooks);

                                    // A failing Quit is ignored so the application object is still
                                    // released.
                                    try
                                    {
                                        app.Quit();
                                    }
                                    catch
                                    {
                                    }
                                    if (app != null)
                                        Marshal.FinalReleaseComObject(app);

                                    // The first pass runs finalizers of the released wrappers; the
                                    // second collects what those finalizers freed, so no managed
                                    // reference keeps Excel alive.
                                    GC.Collect();
                                    GC.WaitForPendingFinalizers();

                                    GC.Collect();
                                    GC.WaitForPendingFinalizers();

                                    sheets = null;
                                    sheet = null;
                                    workbook = null;
                                    workbooks = null;
                                    app = null;
                                }
                                catch { }
                                
                            }
                        }
                    }
                }
            }
            catch (Exception ex1)
            {
                MessageBox.Show(Resources.ER1 + ex1.ToString(), Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A null field value becomes an empty string instead of throwing on ToString.
        /// </summary>
        private string GetPropertyValue(MutableEntityFieldDescriptor field, Entity entity)
        {
            object value = field.GetValue(entity);
            if (value != null)
                return value.ToString();
            return "";
        }

        /// <summary>
        /// Revokes the handler first, then finds the menu item by command name and removes it from
        /// the parent item, whose name comes from GetCommandName.
        /// </summary>
        private void RemoveAddCommand(string commandName)
        {
            CommandBarControl cBarCntrl = null;

            this.ActApp.RevokeCommand(commandName);
            cBarCntrl = (CommandBarControl)this.ActApp.Explorer.CommandBarCollection[ResourcesOld.Commands.ToolsMenu].ControlCollection[commandName];

            this.ActApp.Explorer.CommandBarCollection[ResourcesOld.Commands.ToolsMenu].ControlCollection[GetCommandName(commandName)].RemoveSubItem(cBarCntrl);
        }
        /// <summary>
        /// Any existing entry with this name is removed first so it is not added twice. All
        /// failures are swallowed, so a missing parent menu silently leaves the command unadded.
        /// </summary>
        private void AddRegisterCommands(string commandName, string commandText, bool addSeparator, System.Drawing.Icon icon, CommandHandler commandHandler, int index)
        {
            try
            {
                if (IsCommandRegistered(commandName))
                    RemoveAddCommand(commandName);

                CommandBarControl toolsCmd = (CommandBarControl)this.ActApp.Explorer.CommandBarCollection[ResourcesOld.Commands.ToolsMenu].ControlCollection[GetCommandName(commandName)];

                CommandBarButton menu = new CommandBarButton(commandText, commandText, null, commandName, null, null);
                menu.DisplayStyle = (CommandBarControl.ItemDisplayStyle)2;
                if (icon != null)
                    menu.Icon = icon;
                menu.HasSeparator = addSeparator;
                // The handler is wrapped in a new delegate of the same type before it is
                // registered.
                this.ActApp.RegisterCommand(commandName, new CommandHandler(commandHandler), default(RegisterType));

                // The index sets the position of the new item inside the parent menu.
                toolsCmd.AddSubItem(menu, index);
            }
            catch
            {
            }
        }
        /// <summary>
        /// A command counts as registered when the Tools menu holds a control with that name.
        /// </summary>
        private bool IsCommandRegistered(string commandName)
        {
            return (this.ActApp.Explorer.CommandBarCollection[ResourcesOld.Commands.ToolsMenu].ControlCollection[commandName] != null);
        }
        /// <summary>
        /// Keeps everything before the last separator, so the last segment of the command name is
        /// dropped to give the parent item's name. A name without the separator makes LastIndexOf
        /// return -1, and Substring then throws ArgumentOutOfRangeException.
        /// </summary>
        private string GetCommandName(string commandName)
        {
            return commandName.Substring(0, commandName.LastIndexOf(ResourcesOld.Strings.Seprator));
        }

        /// <summary>
        /// Always reports a successful save.
        /// </summary>
        public bool OnSave()
        {
            return true;
        }
        #endregion



    }
}
