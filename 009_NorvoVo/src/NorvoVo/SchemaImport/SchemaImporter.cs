/*
 * Plugs a schema-import user control into the host application: the host sets ActApp, then on
 * logon a control is built from it only if the license check passes, and Dispose releases that
 * control. The remaining members return fixed metadata and a fresh control for configuration.
 */
using System;
using Act.UI;
using NorvoVo.Lic;
using System.Windows.Forms;
using NorvoVo.SchemaImport.Resources;
using NorvoVo.Plugin;

namespace NorvoVo.SchemaImport
{
    public class SchemaImporter : CPlugin
    {
        private ActApplication m_act;
        private ucSchemaImport m_ucSchemaImport;

        public SchemaImporter()
        {
        }

        /// <summary>
        /// Leaves m_ucSchemaImport null when the license is not activated, so Dispose then has
        /// nothing to release; ActApp must already be set, since its value is handed to the
        /// control.
        /// </summary>
        public void OnActLogon()
        {
            if (QLicenseManager.GetInstance.IsLicenseActivated() == false)
            {
                return;
            }
            else
            {
                m_ucSchemaImport = new ucSchemaImport(ActApp);
            }
        }


        public ActApplication ActApp
        {
            get
            {
                return m_act;
            }
            set
            {
                m_act = value;
            }
        }

        public string Name
        {
            get
            {
                return "Act Layout Import Tool";
            }
        }

        public string Description
        {
            get
            {
                return "Expanded Sample Vertical Policy Layout to be imported into Act! Agency";
            }
        }

        public string Author
        {
            get
            {
                return "Contoso Support Team";
            }
        }

        public string Version
        {
            get
            {
                return "1.5.0.0";
            }
        }

        public int MinimumActVersion
        {
            get
            {
                return 16;
            }
        }

        public UserControl ConfigurationInterface
        {
            get
            {
                // Builds a new control on every get, separate from the one made at logon and not
                // released by Dispose.
                return new ucSchemaImport(ActApp);
            }
        }

        public void Dispose()
        {
            if (m_ucSchemaImport != null)
            {
                m_ucSchemaImport.Dispose();
            }
            m_ucSchemaImport = null;
        }

        public bool OnSave()
        {
            return true;
        }

        public void InitializeUI()
        {
        }
    }
}
