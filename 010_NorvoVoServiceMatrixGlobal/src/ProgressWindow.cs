/*
 * When the form is shown, it loads the three custom entity types and their field descriptors by
 * display name, then walks the current contact list and advances the progress bar once per
 * contact. For each contact with a non-empty Service_Matrix_ID, it either stamps that id on the
 * contact's first Customer Service Matrix record or creates one. It then rebuilds that record's
 * Vendor Service Matrix rows from Customer Service Request rows with the same id. The helpers read
 * the entity and descriptor fields that ProgressWindow_Shown fills first. The window closes itself
 * when the run ends or stops early.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Shared.Collections;
using Act.Framework.Contacts;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using Act.UI;

namespace NorvoVo.ServiceMatrixGlobal
{
    public partial class ProgressWindow : Form
    {
        /// <summary>
        /// Compared with the Workflow value after ToLower, so a stored value matches in any letter
        /// case.
        /// </summary>
        const string SkipWorkflowValue = "workflow_skip";

        /// <summary>
        /// Stays null if the entity is not found; BuildSubEntityManagers then returns early and
        /// every later field stays null too.
        /// </summary>
        CustomEntityDescriptor csmEntity = null;
        CustomSubEntityManager<CustomSubEntity> csmSubEntMgr = null;

        CustomEntityDescriptor vsmEntity = null;
        CustomSubEntityManager<CustomSubEntity> vsmSubEntMgr = null;

        /// <summary>
        /// Source of the template rows that AddVendorServiceMatrix copies into vendor rows.
        /// </summary>
        CustomEntityDescriptor csrEntity = null;
        CustomSubEntityManager<CustomSubEntity> csrSubEntMgr = null;

        /// <summary>
        /// Read from the contact itself; its value decides whether a contact is processed at all.
        /// </summary>
        ContactFieldDescriptor H_Header = null;
        MutableEntityFieldDescriptor CSM_Header = null;
        MutableEntityFieldDescriptor CSM_Workflow = null;
        /// <summary>
        /// Taken from the Vendor Service Matrix fields; it is the link field that
        /// RemoveVendorServiceMatrix filters on.
        /// </summary>
        MutableEntityFieldDescriptor CSM_CustReq = null;

        /// <summary>
        /// VSM_Cost, VSM_Vendor, VSM_Service and VSM_HC2 are looked up on the Customer Service
        /// Request entity and read from its template rows.
        /// </summary>
        MutableEntityFieldDescriptor VSM_Cost = null;
        MutableEntityFieldDescriptor VSM_Vendor = null;
        MutableEntityFieldDescriptor VSM_Service = null;
        MutableEntityFieldDescriptor VSM_HC2 = null;

        public ProgressWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be set before the form is shown, because ProgressWindow_Shown reaches every
        /// framework call through it.
        /// </summary>
        public ActApplication ActApp { get; internal set; }

        /// <summary>
        /// Stops at the first missing Customer Service Matrix entity or manager, or Vendor Service
        /// Matrix entity, leaving the rest null; the vendor manager and the request entity and
        /// manager are assigned without a null check.
        /// </summary>
        private void BuildSubEntityManagers()
        {
            //Customer service matrix entity
            csmEntity = (CustomEntityDescriptor)ActApp.ActFramework.CustomEntities.GetEntityDescriptor("Customer Service Matrix");
            if (csmEntity == null)
            {
                return;
            }

            //Customer service matrix sub entity manager
            csmSubEntMgr = ActApp.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(csmEntity);
            if (csmSubEntMgr == null)
            {
                return;
            }

            //Vendor service matrix entity
            vsmEntity = (CustomEntityDescriptor)ActApp.ActFramework.CustomEntities.GetEntityDescriptor("Vendor Service Matrix");
            if (vsmEntity == null)
            {
                return;
            }

            //Vendor service matrix sub entity manager
            vsmSubEntMgr = ActApp.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(vsmEntity);

            //Customer service request entity
            csrEntity = (CustomEntityDescriptor)ActApp.ActFramework.CustomEntities.GetEntityDescriptor("Customer Service Request");

            //Customer service request sub entity manager
            csrSubEntMgr = ActApp.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(csrEntity);
        }

        /// <summary>
        /// Returns true only when the matrix record with this ID exists and its Workflow equals the
        /// skip value. Any exception, including an empty result when indexing [0], gives false.
        /// </summary>
        bool IsCsr(Guid ID)
        {
            try
            {
                CustomSubEntity csr = csmSubEntMgr.GetCustomEntitiesByID(new SortCriteria[0], new Guid[] { ID })[0];
                // GetContactValue never returns null, so ToLower here cannot fail on a missing
                // value.
                if (csr != null && GetContactValue(csr, CSM_Workflow).ToLower() == SkipWorkflowValue)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns the first contact field whose display name matches ignoring case, for example
        /// "service_matrix_id" matches "Service_Matrix_ID"; null when none matches.
        /// </summary>
        ContactFieldDescriptor GetHeaderFieldDescriptor(string name)
        {
            ContactFieldDescriptor[] ctFields = ActApp.ActFramework.Contacts.GetContactFieldDescriptors();
            foreach (ContactFieldDescriptor ctFD in ctFields)
            {
                if (ctFD.DisplayName.ToLower().Equals(name.ToLower()))
                {
                    return ctFD;
                }
            }

            return null;
        }

        /// <summary>
        /// Same case-insensitive first-match search, over the Customer Service Matrix fields; needs
        /// csmSubEntMgr to be set.
        /// </summary>
        MutableEntityFieldDescriptor GetCSMFieldDescriptor(string name)
        {
            MutableEntityFieldDescriptor[] mFields = this.csmSubEntMgr.GetCustomEntityFieldDescriptors();
            foreach (MutableEntityFieldDescriptor mFD in mFields)
            {
                if (mFD.DisplayName.ToLower().Equals(name.ToLower()))
                {
                    return mFD;
                }
            }

            return null;
        }

        /// <summary>
        /// Same search over the Vendor Service Matrix fields.
        /// </summary>
        MutableEntityFieldDescriptor GetVendorFieldDescriptor(string name)
        {
            MutableEntityFieldDescriptor[] mFields = this.vsmSubEntMgr.GetCustomEntityFieldDescriptors();
            foreach (MutableEntityFieldDescriptor mFD in mFields)
            {
                if (mFD.DisplayName.ToLower().Equals(name.ToLower()))
                {
                    return mFD;
                }
            }

            return null;
        }

        /// <summary>
        /// Same search over the Customer Service Request fields.
        /// </summary>
        MutableEntityFieldDescriptor GetSubFieldDescriptor(string name)
        {
            MutableEntityFieldDescriptor[] mFields = this.csrSubEntMgr.GetCustomEntityFieldDescriptors();
            foreach (MutableEntityFieldDescriptor mFD in mFields)
            {
                if (mFD.DisplayName.ToLower().Equals(name.ToLower()))
                {
                    return mFD;
                }
            }

            return null;
        }

        /// <summary>
        /// Searches the vendor manager's mutable field descriptors. It is called once per field for
        /// each copied row, so the list is fetched again each time, and a name with no match
        /// returns null.
        /// </summary>
        MutableEntityFieldDescriptor GetSubChildFieldDescriptor(string displayName)
        {
            return this.vsmSubEntMgr.GetMutableEntityFieldDescriptors()
                .Where(mFD => mFD.DisplayName.ToLower() == displayName.ToLower())
                .FirstOrDefault();
        }

        private void ProgressWindow_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The descriptor lookups must run after BuildSubEntityManagers and before the loop,
        /// because every helper reads these fields. A missing entity surfaces as an exception
        /// caught at the end.
        /// </summary>
        private void ProgressWindow_Shown(object sender, EventArgs e)
        {
            try
            {
                //Get all of the sub entity managers
                BuildSubEntityManagers();

                //Customer service matrix id
                H_Header = GetHeaderFieldDescriptor("Service_Matrix_ID");
                //Customer service matrix header
                CSM_Header = GetCSMFieldDescriptor("Service_Matrix_ID");
                //Customer service matrix workflow
                CSM_Workflow = GetCSMFieldDescriptor("Workflow");
                //Vendor service matrix link to the customer service matrix
                CSM_CustReq = GetVendorFieldDescriptor("Customer Service Matrix");

                //Customer service request cost
                VSM_Cost = GetSubFieldDescriptor("Cost");
                //Customer service request vendor
                VSM_Vendor = GetSubFieldDescriptor("Vendor");
                //Customer service request service
                VSM_Service = GetSubFieldDescriptor("Service");
                //Customer service request hidden cost 2
                VSM_HC2 = GetSubFieldDescriptor("Hidden_Cost2");

                //Currently selected contact list
                ContactList selContactList = ActApp.ApplicationState.CurrentContactList;
                //If there aren't any contacts in the global
                if (selContactList == null || selContactList.Count == 0)
                {
                    //Display error message
                    MessageBox.Show("Please add a company's contacts to the global.", "Service Matrix Global", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Close plus return keeps the loop from running; the final Close is reached
                    // only on the other paths.
                    Close();
                    return;
                }

                // Answering No skips all processing and falls through to Close.
                DialogResult result = MessageBox.Show("There are " + selContactList.Count.ToString() + " contacts in your global.\nWould you like to add them to the global?", "Service Matrix Global", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // A missing Service_Matrix_ID pick list stops the run before any record
                    // changes.
                    if (ActApp.ActFramework.PickLists.GetPickListByName("Service_Matrix_ID") == null)
                    {
                        MessageBox.Show("Please open the Service Matrix Global tab and save the workspace.", this.Name);
                        Close();
                        return;
                    }
                    // The bar runs from 0 to the contact count and is bumped before each contact,
                    // so it reaches Maximum on the last one.
                    pBar.Value = 0;
                    pBar.Maximum = selContactList.Count;
                    foreach (Contact contact in selContactList)
                    {
                        lblStatus.Text = contact.ToString();
                        pBar.Value = pBar.Value + 1;
                        // The loop runs on the UI thread; DoEvents lets the label and bar repaint
                        // between contacts.
                        Application.DoEvents();

                        //Get the service matrix id from the contact
                        try
                        {
                            string serviceMatrixID = GetContactValue(contact, this.H_Header);

                            // Contacts with an empty Service_Matrix_ID are skipped without a
                            // message.
                            if (!string.IsNullOrEmpty(serviceMatrixID))
                            {
                                // An existing matrix record has its id updated; otherwise a new
                                // one is created, and the vendor rows are rebuilt in both cases.
                                CustomSubEntity csmParent = GetCSMContactParent(contact);
                                if (csmParent != null)
                                {
                                    Guid csmId = csmParent.ID;
                                    UpdateCustomerServiceMatrix(csmId, serviceMatrixID);
                                    RefreshVendorServiceMatrix(csmId, serviceMatrixID);
                                }
                                else
                                {
                                    Guid csrId = CreateCustomerServiceRequest(contact, serviceMatrixID);
                                    // Guid.Empty means no usable record ID came back, so no vendor
                                    // rows are built.
                                    if (csrId != Guid.Empty)
                                    {
                                        RefreshVendorServiceMatrix(csrId, serviceMatrixID);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // One contact's failure is reported and the loop goes on with the next
                            // contact.
                            MessageBox.Show(contact.ToString() + ": " + ex.Message, "Service Matrix Global", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    MessageBox.Show("Completed", "Service Matrix Global", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Errors outside the per-contact block, such as missing entities, end the whole
                // run here.
                MessageBox.Show(ex.Message, "Service Matrix Global", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            Close();
        }

        /// <summary>
        /// Creates a new Customer Service Matrix record, links the contact and, when the contact
        /// has one, its company, writes the Service_Matrix_ID and saves it. Company lookup errors
        /// are ignored, so the record is still saved without a company.
        /// </summary>
        Guid CreateCustomerServiceRequest(Contact contact, string serviceMatrixId)
        {
            CustomSubEntity csrSub = csmSubEntMgr.CreateCustomEntity();
            csrSub.SetContacts(ActApp.ActFramework.Contacts.GetContactAsContactList(contact));
            try
            {
                Guid companyId = contact.CompanyID;
                if (contact.CompanyID != System.Guid.Empty)
                {
                    csrSub.SetCompanies(ActApp.ActFramework.Companies.GetCompaniesByID(new SortCriteria[0], new Guid[] { contact.CompanyID }));
                }
            }
            catch
            {
                ;
            }

            CSM_Header.SetValue(csrSub, serviceMatrixId);
            csrSub.Update();

            return csrSub.ID;
        }

        void RefreshVendorServiceMatrix(Guid csmId, string serviceMatrixId)
        {
            // Records whose workflow is the skip value keep their vendor rows untouched.
            if (IsCsr(csmId))
            {
                return;
            }

            // Deleting before adding keeps repeated runs from stacking duplicate vendor rows for
            // the same matrix record.
            RemoveVendorServiceMatrix(csmId);
            AddVendorServiceMatrix(csmId, serviceMatrixId);
        }

        void AddVendorServiceMatrix(Guid csrId, string serviceMatrixId)
        {
            CustomEntityList<CustomSubEntity> serviceMatrixGroup;

            // Only the template rows whose Service_Matrix_ID is this id are copied.
            serviceMatrixGroup = this.csrSubEntMgr.GetCustomEntities(new SortCriteria[0], new IFilterCriteria[] { new Act.Framework.ComparisonFilterCriteria(this.csrSubEntMgr.GetCustomEntityFieldDescriptor("Service_Matrix_ID", FieldNameType.Display), ComparisonFilterCriteria.Operation.Equals, serviceMatrixId) });

            // A null result adds nothing; an empty list simply runs no iterations.
            if (serviceMatrixGroup == null)
            {
                return;
            }

            // Each matching template row becomes one new vendor row, saved on its own.
            foreach (CustomSubEntity st in serviceMatrixGroup)
            {
                CustomSubEntity vsmSub = vsmSubEntMgr.CreateCustomEntity();
                decimal i;
                // An empty or non-numeric cost falls back to zero, for example "12.50" gives 12.50
                // and "" gives 0; parsing uses the current culture.
                try { i = decimal.Parse(GetContactValue(st, VSM_Cost)); }
                catch { i = decimal.Parse("000"); }

                // The vendor row's Service_Matrix_ID holds the template row's own ID, not the id
                // passed in.
                GetSubChildFieldDescriptor("Service_Matrix_ID").SetValue(vsmSub, st.ID.ToString());
                // This link value, the matrix record ID as text, is what RemoveVendorServiceMatrix
                // later matches.
                GetSubChildFieldDescriptor("Customer Service Matrix").SetValue(vsmSub, csrId.ToString());
                GetSubChildFieldDescriptor("Cost").SetValue(vsmSub, i);
                GetSubChildFieldDescriptor("Vendor").SetValue(vsmSub, GetContactValue(st, VSM_Vendor));
                GetSubChildFieldDescriptor("Priority").SetValue(vsmSub, 1.0m);
                // Hidden_Cost1 gets the same parsed cost as Cost.
                GetSubChildFieldDescriptor("Hidden_Cost1").SetValue(vsmSub, i);
                GetSubChildFieldDescriptor("Service").SetValue(vsmSub, GetContactValue(st, VSM_Service));
                GetSubChildFieldDescriptor("Hidden_Cost2").SetValue(vsmSub, GetContactValue(st, VSM_HC2));

                // The parent record is fetched again for every row to copy its contacts; an ID
                // with no record throws on [0].
                CustomSubEntity csmSub = csmSubEntMgr.GetCustomEntitiesByID(new SortCriteria[0], new Guid[] { csrId })[0];
                vsmSub.SetContacts(csmSub.GetContacts(new SortCriteria[0]));

                vsmSub.Update();
            }
        }

        /// <summary>
        /// Deletes every vendor row whose link field equals the given matrix record ID; an empty or
        /// null result deletes nothing.
        /// </summary>
        void RemoveVendorServiceMatrix(Guid csmId)
        {
            CustomEntityList<CustomSubEntity> serviceMatrixGroup;

            serviceMatrixGroup = this.vsmSubEntMgr.GetCustomEntities(new SortCriteria[0], new IFilterCriteria[] { new Act.Framework.ComparisonFilterCriteria(CSM_CustReq, ComparisonFilterCriteria.Operation.Equals, csmId) });

            if (serviceMatrixGroup == null || serviceMatrixGroup.Count == 0)
            {
                return;
            }

            foreach (CustomSubEntity st in serviceMatrixGroup)
            {
                vsmSubEntMgr.DeleteCustomEntity(st);
            }
        }

        /// <summary>
        /// Throws on [0] when no record has this ID; the per-contact catch in the loop reports it.
        /// </summary>
        void UpdateCustomerServiceMatrix(Guid csmId, string serviceMatrixId)
        {
            CustomSubEntity csmSub = csmSubEntMgr.GetCustomEntitiesByID(new SortCriteria[0], new Guid[] { csmId })[0];
            CSM_Header.SetValue(csmSub, serviceMatrixId);
            csmSub.Update();
        }

        /// <summary>
        /// Returns the value as text, or an empty string when the value is null or reading it
        /// throws, so callers never get null.
        /// </summary>
        string GetContactValue(Entity contact, MutableEntityFieldDescriptor mFD)
        {
            try
            {
                object o = mFD.GetValue(contact);
                if (o == null)
                {
                    return "";
                    
                }
                return o.ToString();
            }

            catch (Exception e)
            {
                return "";
            }
        }


        /// <summary>
        /// Returns the first matrix record linked to the contact, or null when none is linked or
        /// the lookup throws; other linked records are not updated.
        /// </summary>
        CustomSubEntity GetCSMContactParent(Contact contact)
        {
            try
            {
                CustomEntityList<CustomSubEntity> parents;
                parents = csmSubEntMgr.GetCustomSubEntities(contact, new SortCriteria[0], new IFilterCriteria[0]);

                if (parents != null && parents.Count > 0)
                {
                    return parents[0];
                }
            }
            catch
            {
                ;
            }

            return null;
        }
    }
}
