/*
 * Keeps each contact's pending ticket and its detail rows in step with the contact's "Curso" field
 * inside Act!. After a license check, logon loads three custom entity types ("Boleto Pendiente",
 * "Boleto Evs", "Boleto prov"), looks up their field descriptors, adds a Tools menu command and
 * hooks field-change events on the current contact. When "Curso" changes to a value found in the
 * "Curso" pick list, the contact's first pending ticket is created or updated. Its detail rows are
 * then deleted and rebuilt from every "Boleto prov" row whose course matches. A ticket whose
 * "Profesional" field reads "finalizado" is left alone, and the contact's previous course is
 * written back instead.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using Act.Framework.PickLists;
using Act.Shared.Collections;
using NorvoVo.CustomTables;
using Act.UI;
using Act.UI.Core;
using NorvoVo.Lic;

namespace NorvoVo.ServiceMatrixGlobal
{
    /// <summary>
    /// Plugin hosted by Act!. The host must set ActApp before OnActLogon, because every method
    /// reaches the framework through actapp.
    /// </summary>
    public class ServiceMatrix : Plugin.CPlugin
    {
        /// <summary>
        /// Gates Alert; it starts true and is read only by Alert.
        /// </summary>
        private bool showAlerts = true;
        /// <summary>
        /// Set once the fallback to the logged-on user's own contact has been taken, so that
        /// fallback happens at most once per plugin instance.
        /// </summary>
        private bool userContactHooked = false;
        /// <summary>
        /// Result of getEntities; OnActLogon stops before registering or hooking anything while it
        /// is false.
        /// </summary>
        private bool entitiesLoaded = false;
        /// <summary>
        /// One-shot suppression flag. It is set just before the handler writes Curso back to the
        /// contact, so the FieldChanged event raised by that write clears the flag and returns
        /// instead of re-entering the sync.
        /// </summary>
        private bool ClosingContact = false;
        /// <summary>
        /// Descriptor and manager for "Boleto Pendiente" entities; obtenerBoletoPendiente takes the
        /// first one found for a contact.
        /// </summary>
        private CustomEntityDescriptor evd_ServiceMatrizPendiente;
        private CustomSubEntityManager<ActCustomEntity> evm_ServiceMatrizPendiente;
        /// <summary>
        /// Descriptor and manager for "Boleto Evs" entities, the detail rows tied to a pending
        /// ticket.
        /// </summary>
        private CustomEntityDescriptor evd_ServiceMatriz;
        private CustomSubEntityManager<ActCustomEntity> evm_ServiceMatriz;
        /// <summary>
        /// Descriptor and manager for "Boleto prov" entities, the source rows copied into detail
        /// rows.
        /// </summary>
        private CustomEntityDescriptor evd_ActProvLexOrder;
        private CustomSubEntityManager<ActCustomEntity> evm_ActProvLexOrder;
        /// <summary>
        /// Contact whose FieldChanged event is currently hooked; replaced on every contact switch.
        /// </summary>
        private Contact cont_ActiveContact;
        /// <summary>
        /// Contact-side "Curso" field; its table and column names identify which change events to
        /// act on.
        /// </summary>
        private ContactFieldDescriptor cfd_Curso;
        /// <summary>
        /// "Curso" and "Profesional" on the pending ticket. A Profesional value equal to
        /// "finalizado" in any case marks the ticket closed.
        /// </summary>
        private MutableEntityFieldDescriptor mfd_Curso;
        private MutableEntityFieldDescriptor mfd_Profesional;
        /// <summary>
        /// "Boleto Pendiente" field of the detail entity, used to find a ticket's detail rows when
        /// deleting them.
        /// </summary>
        private MutableEntityFieldDescriptor mfd_Sponsor;
        /// <summary>
        /// "Boleto prov" fields copied into each detail row; Product is parsed as the price.
        /// </summary>
        private MutableEntityFieldDescriptor mfd_Product;
        private MutableEntityFieldDescriptor mfd_FechaEnvio;
        private MutableEntityFieldDescriptor mfd_Estado;
        private MutableEntityFieldDescriptor mfd_Order;
        private ActApplication actapp;

        /// <summary>
        /// Entry point at logon. The descriptor lookups below use managers filled by getEntities,
        /// so they must come after it and are skipped when loading fails.
        /// </summary>
        public void OnActLogon()
        {
            // Without an activated license nothing is loaded, registered or hooked.
            if (!QLicenseManager.GetInstance.IsLicenseActivated()) return;

            getEntities();

            if (!entitiesLoaded) return;

            // RegistrarCommand replaces any existing item with the same ID, so repeated logons
            // leave one menu entry.
            RegistrarCommand("Tools.CerrarCaso", "Cerrar Caso", false, EjecutarActualizarBoletoPendiente);

            // Each lookup returns null when no field has that display name, compared without case.
            cfd_Curso = GetContactFieldDescriptor("Curso");
            mfd_Curso = GetEvsPendFieldDescriptor("Curso");
            mfd_Profesional = GetEvsPendFieldDescriptor("Profesional");
            mfd_Sponsor = GetEvsMatrizFieldDescriptor("Boleto Pendiente");
            mfd_Product = GetProvOrderFieldDescriptor("Product");
            mfd_FechaEnvio = GetProvOrderFieldDescriptor("Fecha de Envio");
            mfd_Estado = GetProvOrderFieldDescriptor("Estado");
            mfd_Order = GetProvOrderFieldDescriptor("Orden Cod");

            // Until the first contact switch, the handler watches the logged-on user's own
            // contact.
            cont_ActiveContact = (Contact)actapp.ActFramework.CurrentUser.Contact;

            // Removing before adding keeps a single attachment even if OnActLogon runs again,
            // since C# delegate removal matches on target and method.
            cont_ActiveContact.Fields.FieldChanged -= new MutableEntity.FieldCollection.FieldChangedHandler(Fields_FieldChanged);
            cont_ActiveContact.Fields.FieldChanged += new MutableEntity.FieldCollection.FieldChangedHandler(Fields_FieldChanged);

            // From here on, actapp_CurrentContactChanged moves the hook to whichever contact
            // becomes current.
            actapp.CurrentContactChanged += new EventHandler(actapp_CurrentContactChanged);
        }

        /// <summary>
        /// Handler for the "Cerrar Caso" menu command. It opens a modal ProgressWindow that is
        /// given the host application and returns when the window closes.
        /// </summary>
        private void EjecutarActualizarBoletoPendiente(string sCmdID)
        {
            ProgressWindow pw_progressWindow = new ProgressWindow();
            pw_progressWindow.ActApp = actapp;
            _ = pw_progressWindow.ShowDialog();
        }

        /// <summary>
        /// Moves the FieldChanged hook from the previous contact to the new current one, so only
        /// one contact is watched at a time.
        /// </summary>
        private void actapp_CurrentContactChanged(object sender, EventArgs e)
        {
            // Detach first; otherwise the previous contact would keep triggering syncs after the
            // switch.
            if (cont_ActiveContact != null)
            {
                cont_ActiveContact.Fields.FieldChanged -= new MutableEntity.FieldCollection.FieldChangedHandler(Fields_FieldChanged);
            }

            cont_ActiveContact = (Contact)actapp.ApplicationState.CurrentContact;

            // Only when no contact is current on the first switch is the handler attached to the
            // current user's own contact.
            if (!userContactHooked && cont_ActiveContact == null)
            {
                cont_ActiveContact = (Contact)actapp.ActFramework.CurrentUser.Contact;

                userContactHooked = true;
            }

            // Same remove-then-add pattern as OnActLogon, so a contact that becomes current twice
            // is hooked once.
            cont_ActiveContact.Fields.FieldChanged -= new MutableEntity.FieldCollection.FieldChangedHandler(Fields_FieldChanged);
            cont_ActiveContact.Fields.FieldChanged += new MutableEntity.FieldCollection.FieldChangedHandler(Fields_FieldChanged);
        }

        /// <summary>
        /// Core sync, run on every field change of the watched contact. Only a change to Curso
        /// whose new value matches a pick list item acts, and the item's own value is what gets
        /// stored. Any exception is caught and reported through Alert.
        /// </summary>
        private void Fields_FieldChanged(string fieldName)
        {

            ActCustomEntity entServiceMatrizPend;

            string altEvsMatEst;

            // Consumes the suppression set when the handler itself wrote Curso back. The next
            // event is ignored once, whatever field it names.
            if (ClosingContact == true)
            {
                this.ClosingContact = false;
                return;
            }

            try
            {
                // fieldName arrives as table and column joined by a dot. Both sides are
                // lowercased, so a descriptor with table "X" and column "Curso" matches "x.curso".
                if (cont_ActiveContact != null &&
                    (fieldName.ToLower() == cfd_Curso.TableName.ToLower() + "." + cfd_Curso.ColumnName.ToLower()))
                {
                    // Sends a Tab keystroke and processes pending window messages before the value
                    // is read from the current contact.
                    SendKeys.SendWait("{TAB}");
                    System.Windows.Forms.Application.DoEvents();

                    string nuevoValor = GetContactFieldValue((Entity)actapp.ApplicationState.CurrentContact, cfd_Curso);

                    PickList pickList = (PickList)actapp.ActFramework.PickLists.GetPickListByName("Curso");

                    if (pickList != null)
                    {
                        // Every item equal to the new value, ignoring case, is processed. A value
                        // absent from the list changes nothing, and duplicate items repeat the
                        // work.
                        foreach (PickListItem item in pickList.Items)
                        {
                            if (item == null) continue;

                            if (item.Value == null) continue;

                            if (item.Value.ToString().ToLower() != nuevoValor.ToLower()) continue;

                            // Only the contact's first pending ticket is considered.
                            entServiceMatrizPend = obtenerBoletoPendiente((Contact)actapp.ApplicationState.CurrentContact);

                            // No ticket yet: create one with the new course, then build its detail
                            // rows. Detail rows are skipped if the returned ID is Guid.Empty.
                            if (entServiceMatrizPend == null)
                            {
                                Contact currentCont = (Contact)actapp.ApplicationState.CurrentContact;

                                Guid newGuid = crearBoletoPendiente(currentCont, item.Value.ToString());

                                if (newGuid != Guid.Empty)
                                {
                                    actualizarBoleto(newGuid, item.Value.ToString());
                                }

                                continue;
                            }

                            // A closed ticket is not edited. The course stored on it is written
                            // back to the contact, undoing the user's change; if that stored
                            // course is empty, nothing is restored.
                            if (checkClosedBoleto(entServiceMatrizPend.ID))
                            {
                                altEvsMatEst = getEvsMatrizItemValue(entServiceMatrizPend.ID);

                                if (string.IsNullOrEmpty(altEvsMatEst)) continue;

                                // Must be set before SetValue and Update, because that write
                                // raises FieldChanged again and the flag turns that event into a
                                // no-op.
                                this.ClosingContact = true;

                                _ = MessageBox.Show("El boleto pendiente ya está finalizado; se restaura el valor anterior.", "Boleto", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                                cfd_Curso.SetValue(actapp.ApplicationState.CurrentContact, altEvsMatEst);

                                ((Contact)actapp.ApplicationState.CurrentContact).Update();

                                continue;
                            }

                            // Open ticket: store the new course, then delete and rebuild its
                            // detail rows.
                            updateBoletoPendiente(entServiceMatrizPend.ID, item.Value.ToString());

                            actualizarBoleto(entServiceMatrizPend.ID, item.Value.ToString());
                        }
                    }
                    else
                    {
                        // Shown when the pick list is missing, with the plugin Name as caption.
                        _ = MessageBox.Show("No se encontró la lista de selección.", Name);
                    }
                }
            }
            catch (Exception ex)
            {
                Alert("No se pudo realizar la operacion. Descripcion:" + ex.ToString());
            }

        }

        /// <summary>
        /// Reads the Curso value stored on a pending ticket. It returns "" if the lookup or read
        /// fails, which the caller treats as nothing to restore.
        /// </summary>
        private string getEvsMatrizItemValue(Guid siEvsMatriz)
        {

            try
            {
                ActCustomEntity entEvsMatriz = evm_ServiceMatrizPendiente.GetCustomEntitiesByID(new SortCriteria[] { }, new Guid[] { siEvsMatriz })[0];

                return GetContactFieldValue(entEvsMatriz, mfd_Curso);
            }
            catch
            {
            }

            return "";
        }

        /// <summary>
        /// Adds a command to the main menu. The command ID's prefix names the parent menu, and any
        /// failure is swallowed, so the item may silently not appear.
        /// </summary>
        private void RegistrarCommand(string comando, string texto, bool separador, CommandHandler chandler)
        {

            try
            {
                // Replace rather than duplicate an earlier registration of the same ID.
                if (IsRegisteredCommand(comando))
                {
                    RemoveCommand(comando);
                }

                // The parent menu is the command ID up to its last dot: "Tools.CerrarCaso" goes
                // under the main menu's Tools menu.
                object ob1 = actapp.Explorer.CommandBarCollection["MainMenu"].ControlCollection[GetParentNameByText(comando)];

                // The button shows a small icon with its text; the separator flag comes from the
                // caller.
                CommandBarButton cmd = new CommandBarButton(texto, texto, (EventHandler)null, comando, (Image)null, (Image)null) {
                    DisplayStyle = CommandBarControl.ItemDisplayStyle.SmallIconAndText,
                    Icon = (Icon)IconProvider.ao(),
                    HasSeparator = separador
                };

                // The handler is bound to the command ID here. The button is then inserted at
                // position 2 of the parent menu's sub-items.
                _ = actapp.RegisterCommand(comando, chandler, RegisterType.Any);

                ((CommandBarControl)ob1).AddSubItem(cmd, 2);

            }
            catch
            {
            }
        }

        /// <summary>
        /// True when the main menu's control collection already holds an entry under this command
        /// ID.
        /// </summary>
        private bool IsRegisteredCommand(string textobutton)
        {

            return actapp.Explorer.CommandBarCollection["MainMenu"].ControlCollection[textobutton] != null;
        }

        /// <summary>
        /// Returns the text before the last dot: "Tools.CerrarCaso" gives "Tools". An ID without a
        /// dot makes LastIndexOf return -1, and Substring then throws.
        /// </summary>
        private string GetParentNameByText(string textobutton)
        {
            return textobutton.Substring(0, textobutton.LastIndexOf("."));
        }

        /// <summary>
        /// Revokes the handler first, then detaches the button from its parent menu, which is found
        /// through GetParentNameByText.
        /// </summary>
        private void RemoveCommand(string textobutton)
        {

            CommandBarControl com;

            actapp.RevokeCommand(textobutton);

            com = (CommandBarControl)actapp.Explorer.CommandBarCollection["MainMenu"].ControlCollection[textobutton];

            ((CommandBarControl)actapp.Explorer.CommandBarCollection["MainMenu"].ControlCollection[GetParentNameByText(textobutton)])
                .RemoveSubItem(com);
        }

        /// <summary>
        /// Loads the ticket by ID, sets its Curso and saves it with Update.
        /// </summary>
        private void updateBoletoPendiente(Guid idBoletoPendiente, string curso)
        {
            ActCustomEntity entBoletoPendiente = evm_ServiceMatrizPendiente.GetCustomEntitiesByID(new SortCriteria[] { }, new Guid[] { idBoletoPendiente })[0];

            mfd_Curso.SetValue(entBoletoPendiente, curso);

            entBoletoPendiente.Update();
        }

        /// <summary>
        /// Creates a pending ticket linked to the contact and, when it has one, to its company. A
        /// failure while linking the company is ignored, so the ticket is still saved. Returns the
        /// new entity's ID after Update.
        /// </summary>
        private Guid crearBoletoPendiente(Contact currcont, string curso)
        {

            ActCustomEntity actOrderEnt = evm_ServiceMatrizPendiente.CreateCustomEntity();

            actOrderEnt.SetContacts(actapp.ActFramework.Contacts.GetContactAsContactList(currcont));

            try
            {
                if (currcont.CompanyID != Guid.Empty)
                {
                    actOrderEnt.SetCompanies(actapp.ActFramework.Companies.GetCompaniesByID(new SortCriteria[] { }, new Guid[] { currcont.CompanyID }));
                }
            }
            catch
            {
            }

            mfd_Curso.SetValue(actOrderEnt, curso);

            actOrderEnt.Update();

            return actOrderEnt.ID;
        }

        /// <summary>
        /// Rebuilds a ticket's detail rows. A closed ticket is left as is; otherwise existing rows
        /// are deleted before new ones are created, so repeated course changes do not pile up rows.
        /// </summary>
        private void actualizarBoleto(Guid idBoletoPendiente, string curso)
        {
            if (checkClosedBoleto(idBoletoPendiente)) return;

            borrarDetalleBoleto(idBoletoPendiente);

            crearDetalleBoleto(idBoletoPendiente, curso);
        }

        /// <summary>
        /// A ticket counts as closed when its Profesional value reads "finalizado" in any case. A
        /// missing ticket or a failed lookup counts as open.
        /// </summary>
        private bool checkClosedBoleto(Guid idBoletoPendiente)
        {
            try
            {
                ActCustomEntity closedEntity = evm_ServiceMatrizPendiente.GetCustomEntitiesByID(new SortCriteria[] { }, new Guid[] { idBoletoPendiente })[0];

                if (closedEntity == null) return false;

                return GetContactFieldValue(closedEntity, mfd_Profesional).ToLower() == "finalizado";
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Creates one detail row per "Boleto prov" row whose Curso contains the course text. LIKE
        /// with % on both sides means "Math" also matches "Math II".
        /// </summary>
        private void crearDetalleBoleto(Guid idBoletoPendiente, string curso)
        {
            CustomEntityList<ActCustomEntity> productos = evm_ActProvLexOrder.GetCustomEntities(new SortCriteria[] { }, new IFilterCriteria[] { new ComparisonFilterCriteria(evm_ActProvLexOrder.GetCustomEntityFieldDescriptor("Curso", FieldNameType.Display), ComparisonFilterCriteria.Operation.Like, "%" + curso + "%") });

            if (productos == null) return;

            foreach (ActCustomEntity producto in productos)
            {
                ActCustomEntity detalle = evm_ServiceMatriz.CreateCustomEntity();

                // The price stays 0 when the Product value is empty or not a decimal, such as ""
                // or "n/a"; "120" parses to 120.
                decimal precio = 0m;

                try
                {
                    precio = decimal.Parse(GetContactFieldValue(producto, mfd_Product));
                }
                catch
                {
                }

                GetEvsMatrizFieldByDisplayName("Producto ID").SetValue(detalle, producto.ID.ToString());
                GetEvsMatrizFieldByDisplayName("Boleto Pendiente").SetValue(detalle, idBoletoPendiente.ToString());
                GetEvsMatrizFieldByDisplayName("Product").SetValue(detalle, precio);
                GetEvsMatrizFieldByDisplayName("Fecha de Envio").SetValue(detalle, GetContactFieldValue(producto, mfd_FechaEnvio));
                // Quantity is fixed at 1, so Total equals the price.
                GetEvsMatrizFieldByDisplayName("Cantidad").SetValue(detalle, 1.0m);
                GetEvsMatrizFieldByDisplayName("Total").SetValue(detalle, precio);
                GetEvsMatrizFieldByDisplayName("Estado").SetValue(detalle, GetContactFieldValue(producto, mfd_Estado));
                GetEvsMatrizFieldByDisplayName("Orden Cod").SetValue(detalle, GetContactFieldValue(producto, mfd_Order));

                // The ticket's contacts are copied onto each detail row; the ticket is reloaded
                // for every product.
                ActCustomEntity boletoPendiente = evm_ServiceMatrizPendiente.GetCustomEntitiesByID(new SortCriteria[] { }, new Guid[] { idBoletoPendiente })[0];

                detalle.SetContacts(boletoPendiente.GetContacts(new SortCriteria[] { }));

                detalle.Update();
            }
        }

        /// <summary>
        /// Case-insensitive lookup over the detail entity's fields; returns null when no display
        /// name matches.
        /// </summary>
        private MutableEntityFieldDescriptor GetEvsMatrizFieldByDisplayName(string displayName)
        {
            return evm_ServiceMatriz.GetMutableEntityFieldDescriptors().FirstOrDefault(field => field.DisplayName.ToLower() == displayName.ToLower());
        }

        /// <summary>
        /// Deletes every detail row whose "Boleto Pendiente" field equals the ticket ID. A null or
        /// empty result does nothing.
        /// </summary>
        private void borrarDetalleBoleto(Guid idBoletoPendiente)
        {
            CustomEntityList<ActCustomEntity> customEntities = evm_ServiceMatriz.GetCustomEntities(new SortCriteria[] { }, new IFilterCriteria[] { new ComparisonFilterCriteria(mfd_Sponsor, ComparisonFilterCriteria.Operation.Equal, idBoletoPendiente) });

            if (customEntities == null) return;

            if (customEntities.Count == 0) return;

            foreach (ActCustomEntity customEntityDetailEnt in customEntities)
            {
                evm_ServiceMatriz.DeleteCustomEntity(customEntityDetailEnt);
            }
        }

        /// <summary>
        /// Returns the contact's first pending ticket, or null when it has none or the query
        /// throws.
        /// </summary>
        private ActCustomEntity obtenerBoletoPendiente(Contact contact)
        {
            ActCustomEntity ret;

            try
            {
                CustomEntityList<ActCustomEntity> CustomSubEntities = evm_ServiceMatrizPendiente.GetCustomSubEntities(contact, new SortCriteria[] { }, new IFilterCriteria[] { });

                if ((CustomSubEntities == null) || (CustomSubEntities.Count <= 0))
                {
                    ret = null;
                }
                else
                {
                    ret = CustomSubEntities[0];
                }
            }
            catch
            {
                ret = null;
            }

            return ret;
        }

        /// <summary>
        /// True when the contact has a pending ticket with this Curso and with Profesional equal to
        /// true. Returns false when nothing matches or an exception occurs.
        /// </summary>
        private bool checkIfExists(Contact contact, string curso)
        {

            bool ret;

            try
            {
                CustomEntityList<ActCustomEntity> customEntities = evm_ServiceMatrizPendiente.GetCustomSubEntities(contact, new SortCriteria[] { }, new IFilterCriteria[] { new ComparisonFilterCriteria(mfd_Curso, ComparisonFilterCriteria.Operation.Equal, curso), new ComparisonFilterCriteria(mfd_Profesional, ComparisonFilterCriteria.Operation.Equal, true) });

                ret = customEntities != null && customEntities.Count > 0;
            }
            catch
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Returns the first "Boleto Evs" field whose display name matches, ignoring case, or null.
        /// </summary>
        private MutableEntityFieldDescriptor GetEvsMatrizFieldDescriptor(string fieldName)
        {
            MutableEntityFieldDescriptor[] array = evm_ServiceMatriz.GetCustomEntityFieldDescriptors();

            foreach (MutableEntityFieldDescriptor field in array)
            {

                if (field.DisplayName.ToLower().Equals(fieldName.ToLower()))
                {
                    return field;
                }

            }

            return null;
        }

        /// <summary>
        /// Same lookup over "Boleto Pendiente" fields.
        /// </summary>
        private MutableEntityFieldDescriptor GetEvsPendFieldDescriptor(string fieldName)
        {
            MutableEntityFieldDescriptor[] array = evm_ServiceMatrizPendiente.GetCustomEntityFieldDescriptors();

            foreach (MutableEntityFieldDescriptor field in array)
            {

                if (field.DisplayName.ToLower().Equals(fieldName.ToLower()))
                {
                    return field;
                }

            }

            return null;
        }
        /// <summary>
        /// Same lookup over "Boleto prov" fields.
        /// </summary>
        private MutableEntityFieldDescriptor GetProvOrderFieldDescriptor(string fieldName)
        {

            MutableEntityFieldDescriptor[] array = evm_ActProvLexOrder.GetCustomEntityFieldDescriptors();

            foreach (MutableEntityFieldDescriptor field in array)
            {

                if (field.DisplayName.ToLower().Equals(fieldName.ToLower()))
                {
                    return field;
                }

            }

            return null;
        }

        /// <summary>
        /// Same lookup over contact fields. The array cast relies on the framework returning
        /// ContactFieldDescriptor[].
        /// </summary>
        private ContactFieldDescriptor GetContactFieldDescriptor(string fieldName)
        {
            ContactFieldDescriptor[] array = (ContactFieldDescriptor[])(actapp.ActFramework.Contacts.GetContactFieldDescriptors());

            foreach (ContactFieldDescriptor field in array)
            {

                if (field.DisplayName.ToLower().Equals(fieldName.ToLower()))
                {
                    return field;
                }

            }

            return null;
        }

        /// <summary>
        /// Reads a field of any entity as text. Null values and exceptions both give "", so callers
        /// cannot tell an empty field from a failed read.
        /// </summary>
        private string GetContactFieldValue(Entity tentity, MutableEntityFieldDescriptor tfield)
        {

            object obj;

            try
            {
                obj = tfield.GetValue(tentity);
            }
            catch (Exception)
            {
                return "";
            }

            if (obj == null) return "";

            return obj.ToString();

        }

        /// <summary>
        /// Message box with an empty caption, shown only while showAlerts is true.
        /// </summary>
        public void Alert(string msg)
        {
            if (this.showAlerts == true)
            {
                _ = MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Loads the descriptor and manager for each custom entity type in turn and stops at the
        /// first one missing. entitiesLoaded becomes true only when all six are present, and fields
        /// filled before a failure keep their values.
        /// </summary>
        private void getEntities()
        {

            evd_ServiceMatrizPendiente = (CustomEntityDescriptor)actapp.ActFramework.CustomEntities.GetEntityDescriptor("Boleto Pendiente");

            if (evd_ServiceMatrizPendiente == null)
            {
                entitiesLoaded = false;
                return;
            }

            evm_ServiceMatrizPendiente = ((CustomEntityManager)actapp.ActFramework.CustomEntities).GetSubEntityManager<ActCustomEntity>(evd_ServiceMatrizPendiente);

            if (evm_ServiceMatrizPendiente == null)
            {
                entitiesLoaded = false;
                return;
            }

            evd_ServiceMatriz = (CustomEntityDescriptor)actapp.ActFramework.CustomEntities.GetEntityDescriptor("Boleto Evs");

            if (evd_ServiceMatriz == null)
            {
                entitiesLoaded = false;
                return;
            }

            evm_ServiceMatriz = ((CustomEntityManager)actapp.ActFramework.CustomEntities).GetSubEntityManager<ActCustomEntity>(evd_ServiceMatriz);

            if (evm_ServiceMatriz == null)
            {
                entitiesLoaded = false;
                return;
            }

            evd_ActProvLexOrder = (CustomEntityDescriptor)actapp.ActFramework.CustomEntities.GetEntityDescriptor("Boleto prov");

            if (evd_ActProvLexOrder == null)
            {
                entitiesLoaded = false;
                return;
            }

            evm_ActProvLexOrder = ((CustomEntityManager)actapp.ActFramework.CustomEntities).GetSubEntityManager<ActCustomEntity>(evd_ActProvLexOrder);

            if (evm_ActProvLexOrder == null)
            {
                entitiesLoaded = false;
                return;
            }

            entitiesLoaded = true;
        }


        /// <summary>
        /// Returns the user Interface of the plugin.
        /// </summary>
        public UserControl ConfigurationInterface
        {
            // Returns null, so the plugin offers no configuration panel.
            get
            {

                return default(UserControl);
            }
        }

        /// <summary>
        /// Also used as the caption of the missing-pick-list message.
        /// </summary>
        public string Name
        {
            get
            {
                return "Act! Service Matrix Plugin";
            }
        }

        public string Description
        {
            get
            {
                return "Un complemento para actualizar la lista de cursos tomados por los estudiantes.";
            }
        }

        public string Author
        {
            get
            {
                return "Equipo de Desarrollo <soporte@plugins.example>";
            }
        }

        public string Version
        {
            get
            {
                return "1.5.0.0";
            }
        }

        /// <summary>
        /// Must be set by the host before OnActLogon.
        /// </summary>
        public ActApplication ActApp
        {
            get
            {
                return actapp;
            }
            set
            {
                actapp = value;
            }
        }

        public void Dispose()
        {

        }

        public void InitializeUI()
        {


        }

        /// <summary>
        /// Called when the user is modifying the plugin configuration data
        /// by selecting the Configure button in the Manage Plugins dialog.
        /// </summary>
        /// <returns>false if configuration data did not change.
        /// Returns true if the configuration has changed and should be saved.</returns>
        public bool OnSave()
        {


            // Always reports the configuration as changed.
            return true;
        }

    }
}
