/*
 * Runs a six-page setup wizard in a user control whose parent's parent is a Form; the pages are
 * the welcome, checks, options, ready, install and finish tabs, in that index order. Next moves
 * forward one page, which raises the index-changed handler that rewrites the header and buttons,
 * and then runs that page's load logic once per index. The checks page tests for the administrator
 * role and for a non-subscriber database. The install page adds contact calculated fields under a
 * database lock, writes and imports a schema file, and can add sample data. Finish on the last
 * page starts a helper process with the database name, logon and launch option, then closes the
 * application.
 */
#region Namespaces | Diagnostics

using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.SupplementalFiles;
using Act.Framework.Users;
using Act.Shared.Collections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

#endregion

namespace NorvoVo.SchemaImport
{
    public partial class ucSchemaImport : UserControl
    {
        #region Member Varibales

        // Library values used by the import
        private const SupplementalType SampleFilesSupplementalType = (SupplementalType)3;
        private const DatabaseLockReason SchemaLockReason = (DatabaseLockReason)4;
        /// <summary>
        /// Every field lookup and every new field in this class uses this record type.
        /// </summary>
        private const RecordType ContactRecordType = (RecordType)0;
        private const FieldProperty MaskFieldProperty = (FieldProperty)5;
        private const FieldDataType CalculatedFieldDataType = (FieldDataType)7;
        private const FieldDataType SourceFieldDataType = (FieldDataType)10;
        private const Act.Framework.MutableEntities.FieldNameType EntityFieldNameType = (Act.Framework.MutableEntities.FieldNameType)2;
        private const ComparisonFilterCriteria.Operation EqualsOperation = (ComparisonFilterCriteria.Operation)0;

        // Application
        private static Act.UI.ActApplication acApp;

        // For tracking already loaded tabs (stop duplicate load logic)
        private HashSet<Int32> hsTabLoaded;

        // Background Workers
        private BackgroundWorker bwObjectsThread;

        // Misc
        private Boolean bIsBinding;

        #endregion
        #region Construction | Destruction

        /// <summary>
        /// The control has to be constructed on the UI thread, because every step runs
        /// synchronously in button handlers and touches controls directly.
        /// </summary>
        public ucSchemaImport(Act.UI.ActApplication a)
        {
            // Set loaded tabs
            hsTabLoaded = new HashSet<Int32>();

            // Set background worker for generating objects
            bwObjectsThread = new BackgroundWorker();

            // Set before InitializeComponent, so this flag already holds its value while the
            // designer code runs.
            bIsBinding = true;
            gd(this);

            // Set app
            acApp = a;

            // GetText, which is static, supplies every control name and caption here, so the
            // resource strings must be available before the control is constructed.
            InitializeComponent();

            // Configured after InitializeComponent; nothing in this class calls RunWorkerAsync.
            bwObjectsThread.WorkerReportsProgress = true;
            bwObjectsThread.WorkerSupportsCancellation = true;
            bwObjectsThread.DoWork += bwObjectsThread_DoWork;
            bwObjectsThread.ProgressChanged += bwObjectsThread_ProgressChanged;
        }

        #endregion
        #region Strings

        /// <summary>
        /// Every visible string, file name, command name and field name in the wizard goes through
        /// this lookup by numeric id.
        /// </summary>
        private static String GetText(Int32 iId)
        {
            return global::d.ResourceStrings.oq(iId);
        }

        #endregion
        #region Pathing

        /// <summary>
        /// Returns the folder for the sample files and makes sure it ends in the separator text, so
        /// that Path.Combine and plain concatenation both give a file inside it. It assumes
        /// GetTypePath returns a non-empty string.
        /// </summary>
        private String GetSupplementalPath()
        {
            // Get path for sample files
            String strFilePath = acApp.ActFramework.SupplementalFileManager.Workgroup.GetTypePath(SampleFilesSupplementalType, true);

            // Add terminating separator if missing
            if (!strFilePath.Substring(strFilePath.Length - 1, 1).Equals(GetText(1124)))
            {
                // Appended only once; a path that already ends in the separator comes back
                // unchanged.
                strFilePath = strFilePath + GetText(1124);
            }

            return strFilePath;
        }

        /// <summary>
        /// Keeps the text after the last backslash, or the whole string when there is none, and
        /// then drops the last four characters. For example, "C:\Data\Sales.xyz" gives "Sales.xyz"
        /// and then "Sales". A null or empty path returns an empty string.
        /// </summary>
        private String GetFileNameWithoutExtension(String strPath)
        {
            if (String.IsNullOrEmpty(strPath))
            {
                return "";
            }

            String strFileName = strPath.Substring(strPath.LastIndexOf('\\') + 1, strPath.Length - strPath.LastIndexOf('\\') - 1);
            return strFileName.Substring(0, strFileName.Length - 4);
        }

        #endregion
        #region Security

        /// <summary>
        /// True when the open database is a synchronization subscriber. CheckPrerequisites treats
        /// that case as a failed check.
        /// </summary>
        private Boolean IsUserLoadBalanced()
        {
            // If sync database setting equal to that of subscriber
            if (acApp.ActFramework.SynchronizationManager.IsSubscriberDB)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Allowed only when the current user's role resolves to the framework's administrator role
        /// object.
        /// </summary>
        private Boolean IsUserAllowed()
        {
            // If user is not administrator
            if (acApp.ActFramework.Roles.Role_Administrator != acApp.ActFramework.Roles.GetRole(acApp.ActFramework.CurrentUser.Role.RoleID))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the checks in order and stops at the first one that fails, so when the admin check
        /// fails, the sync picture is left without an image. One bitmap marks a failed check and
        /// the other a passed one. The result decides whether Next stays enabled on the checks
        /// page.
        /// </summary>
        private Boolean CheckPrerequisites()
        {
            // Administrator check
            if (!IsUserAllowed())
            {
                adminCheckPicture.Image = Messages.ResourceStrings.GetBitmap874();
                return false;
            }
            adminCheckPicture.Image = Messages.ResourceStrings.GetBitmap896();

            // Subscriber database check
            if (IsUserLoadBalanced())
            {
                syncCheckPicture.Image = Messages.ResourceStrings.GetBitmap874();
                return false;
            }
            syncCheckPicture.Image = Messages.ResourceStrings.GetBitmap896();

            return true;
        }

        #endregion
        #region Methods (Events: Window)

        private void ucSchemaImport_Load(object sender, EventArgs e)
        {
            GetSchemaObjects();
        }

        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancels every close request while attached. RunInstall attaches it for the length of
            // the install, and that includes the Close calls made by the wizard's own buttons.
            e.Cancel = true;
        }

        /// <summary>
        /// Fires on programmatic changes as well, so NextTab and PreviousTab refresh the header and
        /// buttons as a side effect.
        /// </summary>
        private void ControlTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateNavigation();
        }

        private void buttonPanel_Paint(object sender, PaintEventArgs e)
        {
        }

        private void bwObjectsThread_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        private void bwObjectsThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        #endregion
        #region Methods (Events: Buttons)

        private void commandLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Runs an application command named by a resource string from the welcome page's link.
            acApp.ExecuteCommand(GetText(1130));
        }

        /// <summary>
        /// The order matters: NextTab changes the index, and its event updates the navigation
        /// before LoadSelectedTab runs that page's work. MarkTabLoaded then records the index, so
        /// going back and forward again does not repeat it. On the last page NextTab does nothing,
        /// and index 5 has no load logic.
        /// </summary>
        private void nextButton_Click(object sender, EventArgs e)
        {
            NextTab();
            LoadSelectedTab();
            MarkTabLoaded();
        }

        private void backButton_Click(object sender, EventArgs e)
        {
            PreviousTab();
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            (Parent.Parent as Form).Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Closes the hosting form only on Yes. While RunInstall has ParentForm_FormClosing
            // attached, that close is cancelled.
            if (MessageBox.Show(GetText(6354), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                (Parent.Parent as Form).Close();
            }
        }

        /// <summary>
        /// On any page but the finish page (index 5), this only closes the hosting form. On the
        /// finish page it hands off to an external process and closes the application.
        /// </summary>
        private void finishButton_Click(object sender, EventArgs e)
        {
            // Not on the last tab, just close the window
            if (ControlTab.SelectedIndex != 5)
            {
                (Parent.Parent as Form).Close();
                return;
            }

            String strLaunchOption = "";
            // The checkbox chooses which of two launch-option strings the helper receives as its
            // last argument.
            if (finishOptionCheckBox.Checked)
            {
                strLaunchOption = GetText(6464);
            }
            else
            {
                strLaunchOption = GetText(6476);
            }

            // Arguments, in order: PAD file name without path or extension, user logon, this
            // executable's path, launch option. The same separator text sits between each pair.
            String strUserLogOn = GetUserLogOn();

            // Restart the application
            Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GetText(6490)), String.Concat(new String[] { GetFileNameWithoutExtension(acApp.PADFileToOpen), GetText(6578), strUserLogOn, GetText(6578), Application.ExecutablePath, GetText(6578), strLaunchOption }));
            acApp.Close();
        }

        #endregion
        #region Methods (Navigation)

        /// <summary>
        /// Marks the page even when the checks fail, so revisiting the checks page does not run
        /// them again.
        /// </summary>
        private void MarkTabLoaded()
        {
            hsTabLoaded.Add(ControlTab.SelectedIndex);
        }

        /// <summary>
        /// Only indexes 1 (checks) and 4 (install) have load logic, and each runs at most once for
        /// the life of the control because of hsTabLoaded.
        /// </summary>
        private void LoadSelectedTab()
        {
            // Stop duplicate load logic
            if (hsTabLoaded.Contains(ControlTab.SelectedIndex))
            {
                return;
            }

            switch (ControlTab.SelectedIndex)
            {
                case 1:
                    // On failure the result text is cleared and Next is disabled. UpdateNavigation
                    // never turns Next back on for pages 0 to 4, so the user cannot get past this
                    // page.
                    if (CheckPrerequisites())
                    {
                        checkResultLabel.Text = GetText(1242);
                    }
                    else
                    {
                        checkResultLabel.Text = "";
                        nextButton.Enabled = false;
                    }
                    break;
                case 4:
                    // Runs synchronously on the UI thread; the wizard does not respond except
                    // during the Application.DoEvents calls inside it.
                    RunInstall();
                    break;
            }
        }

        /// <summary>
        /// Stops at the last index, so pressing Next there leaves the index unchanged and fires no
        /// change event.
        /// </summary>
        private void NextTab()
        {
            Int32 iTabCount = ControlTab.TabCount;
            if (ControlTab.SelectedIndex != iTabCount - 1)
            {
                ControlTab.SelectedIndex = ControlTab.SelectedIndex + 1;
            }
        }

        private void PreviousTab()
        {
            if (ControlTab.SelectedIndex != 0)
            {
                ControlTab.SelectedIndex = ControlTab.SelectedIndex - 1;
            }
        }

        /// <summary>
        /// Called after RunInstall, whatever its outcome, so the user can go on to the finish page.
        /// </summary>
        private void EnableNavigation()
        {
            backButton.Enabled = true;
            nextButton.Enabled = true;
        }

        private void DisableNavigation()
        {
            backButton.Enabled = false;
            nextButton.Enabled = false;
        }

        /// <summary>
        /// Sets the header title and description for each page, and the Back, Finish and Cancel
        /// states. Next is touched only on the finish page (index 5), where Back, Cancel and Next
        /// are disabled and Finish is the only way forward.
        /// </summary>
        private void UpdateNavigation()
        {
            switch (ControlTab.SelectedIndex)
            {
                case 0:
                    titleLabel.Text = GetText(5306);
                    descriptionLabel.Text = GetText(5324);
                    backButton.Enabled = false;
                    finishButton.Enabled = false;
                    break;
                case 1:
                    titleLabel.Text = GetText(5380);
                    descriptionLabel.Text = GetText(5416);
                    backButton.Enabled = true;
                    finishButton.Enabled = false;
                    cancelButton.Enabled = true;
                    break;
                case 2:
                    titleLabel.Text = GetText(5618);
                    descriptionLabel.Text = GetText(5654);
                    backButton.Enabled = true;
                    finishButton.Enabled = false;
                    cancelButton.Enabled = true;
                    break;
                case 3:
                    titleLabel.Text = GetText(5958);
                    descriptionLabel.Text = "";
                    backButton.Enabled = true;
                    finishButton.Enabled = false;
                    cancelButton.Enabled = true;
                    break;
                case 4:
                    titleLabel.Text = GetText(5986);
                    descriptionLabel.Text = GetText(6022);
                    backButton.Enabled = true;
                    finishButton.Enabled = false;
                    cancelButton.Enabled = true;
                    break;
                case 5:
                    titleLabel.Text = GetText(6320);
                    descriptionLabel.Text = "";
                    nextButton.Enabled = false;
                    backButton.Enabled = false;
                    finishButton.Enabled = true;
                    cancelButton.Enabled = false;
                    break;
            }

            // Lets the new header text and button states paint before the caller goes on to long
            // synchronous work such as RunInstall.
            Application.DoEvents();
        }

        #endregion
        #region Methods (Import)

        /// <summary>
        /// Each entry is the current local time, a separator string, the message and a terminating
        /// string. AppendText adds it to the end of the read-only log box.
        /// </summary>
        private void Log(String strMessage)
        {
            LogText.AppendText(DateTime.Now.ToString() + GetText(1418) + strMessage + GetText(1426));
        }

        /// <summary>
        /// Builds eight name and schema pairs from resources. Only the first three carry detail
        /// text.
        /// </summary>
        private List<SchemaObject> GetSchemaObjects()
        {
            List<SchemaObject> lstSchemaObjects = new List<SchemaObject>();
            String strSecondDetails = GetText(4308);
            String strThirdDetails = GetText(4600);
            String strFirstDetails = GetText(4832);

            lstSchemaObjects.Add(new SchemaObject() { Name = GetText(5066), Schema = Messages.ResourceStrings.GetString606(), Details = strFirstDetails });
            lstSchemaObjects.Add(new SchemaObject() { Name = GetText(5114), Schema = Messages.ResourceStrings.GetString566(), Details = strSecondDetails });
            lstSchemaObjects.Add(new SchemaObject() { Name = GetText(5136), Schema = Messages.ResourceStrings.GetString756(), Details = strThirdDetails });
            lstSchemaObjects.Add(new SchemaObject() { Name = GetText(5158), Schema = Messages.ResourceStrings.GetString800() });
            lstSchemaObjects.Add(new SchemaObject() { Name = GetText(5190), Schema = Messages.ResourceStrings.GetString678() });
            lstSchemaObjects.Add(new SchemaObject() { Name = GetText(5216), Schema = Messages.ResourceStrings.GetString646() });
            lstSchemaObjects.Add(new SchemaObject() { Name = GetText(5248), Schema = Messages.ResourceStrings.GetString840() });
            lstSchemaObjects.Add(new SchemaObject() { Name = GetText(5272), Schema = Messages.ResourceStrings.GetString714() });

            return lstSchemaObjects;
        }

        /// <summary>
        /// Navigation is disabled first, so Back and Next cannot be pressed during DoEvents
        /// pumping. Any exception stops the remaining steps and is shown as a message. The close
        /// guard is always detached and navigation always re-enabled afterwards.
        /// </summary>
        private void RunInstall()
        {
            DisableNavigation();

            try
            {
                // Stop the window from closing while installing
                (Parent.Parent as Form).FormClosing += ParentForm_FormClosing;

                // Fields are created before the schema import; if field creation throws, the
                // import and samples are skipped.
                CreateCalculatedFields();
                Log(GetText(1434));

                // Write schema and import it
                File.WriteAllText(Path.Combine(Path.GetTempPath(), acApp.ActFramework.CurrentDatabase + GetText(1484)), Messages.ResourceStrings.GetString0());
                // The schema text is written to the temp folder under the current database name
                // plus a fixed suffix, before this command runs.
                acApp.ExecuteCommand(GetText(1526));

                if (installSamplesCheckBox.Checked)
                {
                    // Its exceptions propagate here and skip the success message.
                    InstallSamples();
                }

                MessageBox.Show(GetText(1650), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            (Parent.Parent as Form).FormClosing -= ParentForm_FormClosing;
            EnableNavigation();
        }

        /// <summary>
        /// Three stages run in sequence. The mask attribute is set under a lock, and its failures
        /// are swallowed. Then the ten sample files are written, and then twelve sub-entities are
        /// made sure to exist. Errors in the last two stages propagate to RunInstall.
        /// </summary>
        private void InstallSamples()
        {
            try
            {
                try
                {
                    acApp.ActFramework.Database.LockDatabase(SchemaLockReason);

                    // Find field to mask
                    FieldDescriptor maskField = null;
                    foreach (FieldDescriptor field in acApp.ActFramework.Fields.GetFields(ContactRecordType))
                    {
                        // The field name is lower-cased before comparing, so this matches only if
                        // the resource text is itself lower case; the first match wins.
                        if (field.Name.ToLower() == GetText(1782))
                        {
                            maskField = field;
                            break;
                        }
                    }

                    if (maskField != null)
                    {
                        maskField.Attributes[MaskFieldProperty] = new MaskAttribute(GetText(1806));
                        acApp.ActFramework.Fields.Save(maskField);
                    }
                }
                catch
                {
                }
                finally
                {
                    try
                    {
                        // Runs even when locking failed, and an unlock failure is ignored, so the
                        // file writing below always gets its turn.
                        acApp.ActFramework.Database.UnlockDatabase();
                    }
                    catch
                    {
                    }
                }

                // Write sample files
                String strPath = GetSupplementalPath();
                // WriteAllText overwrites any existing file of the same name, so running the
                // install again replaces the sample files.
                File.WriteAllText(Path.Combine(strPath, GetText(1832)), Messages.ResourceStrings.GetString42());
                File.WriteAllText(Path.Combine(strPath, GetText(1874)), Messages.ResourceStrings.GetString86());
                File.WriteAllText(Path.Combine(strPath, GetText(1916)), Messages.ResourceStrings.GetString130());
                File.WriteAllText(Path.Combine(strPath, GetText(1958)), Messages.ResourceStrings.GetString174());
                File.WriteAllText(Path.Combine(strPath, GetText(2000)), Messages.ResourceStrings.GetString218());
                File.WriteAllText(Path.Combine(strPath, GetText(2048)), Messages.ResourceStrings.GetString268());
                File.WriteAllText(Path.Combine(strPath, GetText(2088)), Messages.ResourceStrings.GetString310());
                File.WriteAllText(Path.Combine(strPath, GetText(2174)), Messages.ResourceStrings.GetString398());
                File.WriteAllText(Path.Combine(strPath, GetText(2226)), Messages.ResourceStrings.GetString452());
                File.WriteAllText(Path.Combine(strPath, GetText(2280)), Messages.ResourceStrings.GetString508());
                Log(GetText(2336));

                // Create sample sub entities
                CustomEntityDescriptor entityDescriptor = null;
                CustomSubEntityManager<CustomSubEntity> subEntityManager = null;
                entityDescriptor = (CustomEntityDescriptor)acApp.ActFramework.CustomEntities.GetEntityDescriptor(GetText(2382));
                // If the entity type or its manager is missing, the method returns quietly, with
                // no sub-entities and no closing log line.
                if (entityDescriptor == null)
                {
                    return;
                }

                subEntityManager = acApp.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(entityDescriptor);
                if (subEntityManager == null)
                {
                    return;
                }

                // The first two calls pass a separate description; the rest use the name as both
                // name and description.
                EnsureSubEntity(subEntityManager, GetText(2418), GetText(2444));
                EnsureSubEntity(subEntityManager, GetText(2484), GetText(2526));
                EnsureSubEntity(subEntityManager, GetText(2578), GetText(2578));
                EnsureSubEntity(subEntityManager, GetText(2618), GetText(2618));
                EnsureSubEntity(subEntityManager, GetText(2652), GetText(2652));
                EnsureSubEntity(subEntityManager, GetText(2696), GetText(2696));
                EnsureSubEntity(subEntityManager, GetText(2724), GetText(2724));
                EnsureSubEntity(subEntityManager, GetText(2758), GetText(2758));
                EnsureSubEntity(subEntityManager, GetText(2790), GetText(2790));
                EnsureSubEntity(subEntityManager, GetText(2836), GetText(2836));
                EnsureSubEntity(subEntityManager, GetText(2864), GetText(2864));
                EnsureSubEntity(subEntityManager, GetText(2948), GetText(2948));
                Log(GetText(2984));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Queries for entries whose name field equals strName, and creates one only when none is
        /// found, so repeated installs do not duplicate entries. For example, calling it twice with
        /// the same name creates on the first call and only logs on the second.
        /// </summary>
        private void EnsureSubEntity(CustomSubEntityManager<CustomSubEntity> subEntityManager, String strName, String strDescription)
        {
            // Look for existing entry
            CustomEntityList<CustomSubEntity> existing = subEntityManager.GetCustomEntities(new SortCriteria[0], new IFilterCriteria[] { new ComparisonFilterCriteria(subEntityManager.GetMutableEntityFieldDescriptor(GetText(3028), EntityFieldNameType), EqualsOperation, strName) });

            if (existing == null || existing.Count == 0)
            {
                CustomSubEntity subEntity = subEntityManager.CreateCustomEntity();
                // Each new entry gets the fixed amount 200.0, the given name and description, and
                // a fixed text value, and is linked to the current user's contact before Update
                // saves it.
                subEntity.CustomEntityFields[GetText(3056), EntityFieldNameType] = 200.0m;
                subEntity.CustomEntityFields[GetText(3028), EntityFieldNameType] = strName;
                subEntity.CustomEntityFields[GetText(3086), EntityFieldNameType] = strDescription;
                subEntity.CustomEntityFields[GetText(3128), EntityFieldNameType] = GetText(3154);
                subEntity.SetContacts(acApp.ActFramework.Contacts.GetContactAsContactList(acApp.ActFramework.CurrentUser.Contact));
                subEntity.Update();
                Log(strName + GetText(3212));
                return;
            }

            Log(strName + GetText(3234));
        }

        /// <summary>
        /// Scans the contact fields first, without holding the lock, to learn which of the two
        /// calculated fields exist and whether the source field exists. The schema is then changed
        /// under a lock that the finally block always releases. Existing fields are left alone, so
        /// running it again adds only what is missing.
        /// </summary>
        private void CreateCalculatedFields()
        {
            try
            {
                Boolean bCalculatedFieldExists = false;
                Boolean bLinkedFieldExists = false;
                FieldDescriptor sourceField = null;

                foreach (FieldDescriptor field in acApp.ActFramework.Fields.GetFields(ContactRecordType))
                {
                    if (field.Name.ToLower() == GetText(3294))
                    {
                        bCalculatedFieldExists = true;
                    }
                    if (field.Name.ToLower() == GetText(3304))
                    {
                        bLinkedFieldExists = true;
                    }
                    if (field.Name.ToLower() == GetText(3344))
                    {
                        sourceField = field;
                    }
                }

                // Locking follows the scan. If locking throws, the finally block still attempts an
                // unlock and ignores any error from it.
                acApp.ActFramework.Database.LockDatabase(SchemaLockReason);
                Log(GetText(3372));

                if (!bCalculatedFieldExists)
                {
                    Log(GetText(3434));
                    Application.DoEvents();
                    FieldDescriptor calculatedField = new FieldDescriptor(GetText(3476), ContactRecordType, CalculatedFieldDataType);
                    calculatedField.IsCalculated = true;
                    calculatedField.ColumnCalDefinition = GetText(3486);
                    calculatedField.ColumnCalDisplay = GetText(3596);
                    acApp.ActFramework.Fields.Save(calculatedField);
                    Log(GetText(3618));
                    // Refreshed after each save, so every later step sees the updated schema.
                    acApp.ActFramework.Fields.RefreshSchema();
                }

                if (!bLinkedFieldExists)
                {
                    Log(GetText(3658));
                    Application.DoEvents();
                    // When the source field is absent it is created first, and the schema is
                    // refreshed before the linked field is built on its column name.
                    if (sourceField != null)
                    {
                        CreateLinkedField(sourceField);
                    }
                    else
                    {
                        Log(GetText(3730));
                        Log(GetText(3936));
                        FieldDescriptor newSourceField = new FieldDescriptor(GetText(4016), ContactRecordType, SourceFieldDataType);
                        acApp.ActFramework.Fields.Save(newSourceField);
                        Log(GetText(4044));
                        acApp.ActFramework.Fields.RefreshSchema();
                        CreateLinkedField(newSourceField);
                    }
                }
            }
            catch (Exception)
            {
                Log(GetText(4044));
                // The error message is logged and the exception rethrown, so RunInstall reports it
                // and skips the schema import.
                throw;
            }
            finally
            {
                try
                {
                    acApp.ActFramework.Database.UnlockDatabase();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The definition wraps the source field's column name in fixed prefix and suffix text, and
        /// the display is the bare column name. For example, a column "CUST_A" gives prefix +
        /// "CUST_A" + suffix.
        /// </summary>
        private void CreateLinkedField(FieldDescriptor sourceField)
        {
            FieldDescriptor linkedField = new FieldDescriptor(GetText(4102), ContactRecordType, CalculatedFieldDataType);
            linkedField.IsCalculated = true;
            linkedField.ColumnCalDefinition = GetText(4142) + sourceField.ColumnName + GetText(4186);
            linkedField.ColumnCalDisplay = sourceField.ColumnName;
            acApp.ActFramework.Fields.Save(linkedField);
            Log(GetText(4238));
            acApp.ActFramework.Fields.RefreshSchema();
        }

        /// <summary>
        /// Matches users by the current user's contact ID and returns the first match's logon name;
        /// with no match it falls back to the contact's string form.
        /// </summary>
        private String GetUserLogOn()
        {
            Guid userContactID = acApp.ActFramework.CurrentUser.Contact.ID;
            IEnumerable<User> users = ((IEnumerable<User>)acApp.ActFramework.Users.Users).Where(u => u.Contact.ID == userContactID);

            if (users == null)
            {
                return acApp.ActFramework.CurrentUser.Contact.ToString();
            }

            if (users.ToList().Count != 0)
            {
                return users.First().UserLogOn;
            }

            return acApp.ActFramework.CurrentUser.Contact.ToString();
        }

        #endregion
    }
}
