using System;
using Act.UI;
using Act.Framework;
using Act.Framework.Roles;
using Act.Framework.SupplementalFiles;
using System.Net;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using NorvoVo.Plugin;
using NorvoVo.Lic;
using KResources;
using Storage;

namespace NorvoVo.IconChanger
{
    public class IconChanger : CPlugin
    {
        private Image oOriginalImage;
        private ucIconChanger mucIconChanger;
        private string sTmpConfigFile;

        #region Properties

        public ActApplication ActApp { get; set; }

        public string Name => KResourceLabels.GetString("IconChanger");

        public string Description => KResourceMessages.GetString("IconChangerDescription");

        public string Author => KResourceLabels.GetString("Author");

        public string Version => KResourceMessages.GetString("Version");

        public UserControl ConfigurationInterface
        {
            get
            {
                // Only administrators get the settings page. Returning null gives other users no
                // configuration interface.
                if (IsAdministrator())
                {
                    return mucIconChanger;
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion

        #region Constructors

        public IconChanger()
        {
            mucIconChanger = new ucIconChanger();

            // Cached copy of the last applied image, used as a fallback when the configured file
            // or web address cannot be read. It is a fixed name in the temp folder, so each apply
            // overwrites it.
            sTmpConfigFile = Path.GetTempPath() + KConstants.sConfigName;
        }

        #endregion
        
        #region Event Handlers

        public void InitializeUI()
        {
            try
            {
                string sFullPath = GetFullConfigFilename();
                // The configuration lives in the workgroup's shared Misc folder, so every user of
                // the workgroup sees the same choice. The 'as' cast yields null if the stored
                // object is not a ConfigurationItem.
                ConfigurationItem oConfigItem = new ConfigStore(sFullPath).Load() as ConfigurationItem;

                // If nothing has been saved yet, or the saved path is empty, the group picture box
                // keeps its own image.
                if (oConfigItem == null || string.IsNullOrEmpty(oConfigItem.ImagePath))
                {
                    return;
                }

                // Clears the preview before the saved settings are restored into the control.
                mucIconChanger.pbImage.Image = null;
                mucIconChanger.rbLocal.Checked = oConfigItem.IsLocal;
                mucIconChanger.rbURL.Checked = oConfigItem.IsURL;
                mucIconChanger.ckbSaveLocalCopy.Checked = oConfigItem.SaveLocalCopy;
                mucIconChanger.tbFilePath.Text = oConfigItem.ImagePath;

                // This must run after tbFilePath is filled, because SetGroupPictureboxImage reads
                // the path from the text box rather than from the loaded configuration.
                SetGroupPictureboxImage();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, KResourceLabels.GetString(KResourceLabels.ERROR), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void OnActLogon()
        {
            // Without an activated licence, the image is never applied at logon.
            if (false == QLicenseManager.GetInstance.IsLicenseActivated())
            {
                return;
            }

            InitializeUI();
        }

        private string GetFullConfigFilename()
        {
            string sPath = "";

            sPath = ActApp.ActFramework.SupplementalFileManager.Workgroup.GetTypePath(SupplementalType.Misc, true);

            // Ensures the folder path ends with a separator so the configuration file name can be
            // appended. This assumes GetTypePath returns a non-empty string.
            if (false == sPath.Substring(sPath.Length - 1, 1).Equals(KConstants.sPathSeparator))
            {
                sPath = sPath + KConstants.sPathSeparator;
            }
            
            return sPath;
        }
        #endregion

        #region Internal Methods
        #endregion

        #region Public Methods

        public bool IsAdministrator()
        {
            // True only when the current user's role ID matches the Administrator role.
            if (ActApp.ActFramework.CurrentUser.Role.RoleID != ActApp.ActFramework.Roles.Role_Administrator.RoleID)
            {
                return false;
            }

            return true;
        }

        public void Dispose()
        {
        }

        public bool OnSave()
        {
            try
            {
                // For non-administrators nothing is saved, and the method still reports success.
                if (IsAdministrator() == true)
                {
                    ConfigStore oConfigStore = new ConfigStore(GetFullConfigFilename());

                    //Create the Configuration
                    ConfigurationItem oConfigItem = new ConfigurationItem();

                    //Set the Configuration Parameters
                    oConfigItem.ImagePath = mucIconChanger.tbFilePath.Text;
                    oConfigItem.IsLocal = mucIconChanger.rbLocal.Checked;
                    oConfigItem.IsURL = mucIconChanger.rbURL.Checked;
                    oConfigItem.SaveLocalCopy = mucIconChanger.ckbSaveLocalCopy.Checked;

                    //Save the Configuration
                    oConfigStore.Save(oConfigItem);

                    // An empty path means no custom image, so the original picture is restored.
                    if (false == string.IsNullOrEmpty(mucIconChanger.tbFilePath.Text))
                    {
                        SetGroupPictureboxImage();
                    }
                    else
                    {
                        SetGroupPictureboxImage(true);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(KResourceMessages.GetString(KResourceMessages.FAILED_SAVING_SETTINGS) + ex.Message, Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return false;
        }

        /// <summary>
        /// Searches only top-level controls and their direct children, for a control whose
        /// lowercased name equals the "pbGroupImage" resource string. If clear is true, the image
        /// captured before the first apply is restored.
        /// </summary>
        private void SetGroupPictureboxImage(bool clear = false)
        {
            ConfigurationItem oConfigItem = new ConfigStore(GetFullConfigFilename()).Load() as ConfigurationItem;

            foreach (Control oControl in ActApp.Controls)
            {
                if (oControl.HasChildren == true)
                {
                    foreach (Control oControlChild in oControl.Controls)
                    {
                        if (oControlChild.Name.ToLower() == KResourceLabels.GetString("pbGroupImage"))
                        {
                            PictureBox oPictureBox = oControlChild as PictureBox;

                            if (clear == true)
                            {
                                if (oOriginalImage != null)
                                {
                                    oPictureBox.Image = oOriginalImage;
                                }
                            }
                            else
                            {
                                // The application's own image is captured only on the first apply.
                                // Later applies then do not overwrite it with a custom image, so
                                // clearing can still restore it.
                                if (oOriginalImage == null)
                                {
                                    oOriginalImage = oPictureBox.Image;
                                }

                                // The local/URL choice comes from the stored configuration, while
                                // the path comes from the text box.
                                if (oConfigItem.IsLocal)
                                {
                                    try
                                    {
                                        if (File.Exists(mucIconChanger.tbFilePath.Text))
                                        {
                                            oPictureBox.Image = Image.FromFile(mucIconChanger.tbFilePath.Text);
                                            oPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;

                                            // File.Copy without overwrite throws if the target
                                            // exists, so any old cached copy is removed first.
                                            if (File.Exists(sTmpConfigFile))
                                            {
                                                File.Delete(sTmpConfigFile);
                                            }
                                            // The cache is refreshed only after the image has been
                                            // loaded for display.
                                            File.Copy(mucIconChanger.tbFilePath.Text, sTmpConfigFile);
                                        }
                                        else if (File.Exists(sTmpConfigFile))
                                        {
                                            oPictureBox.Image = Image.FromFile(sTmpConfigFile);
                                            oPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                                        }
                                        // Stops scanning this parent's children once the picture
                                        // box has been handled.
                                        break;
                                    }
                                    catch
                                    {
                                        // If loading or copying fails, the scan moves on to the
                                        // next child control.
                                        continue;
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        if (false == string.IsNullOrEmpty(mucIconChanger.tbFilePath.Text))
                                        {
                                            WebRequest request = WebRequest.Create(mucIconChanger.tbFilePath.Text);
                                            try
                                            {
                                                using (WebResponse response = request.GetResponse())
                                                using (Stream stream = response.GetResponseStream())
                                                {
                                                    Image image = Image.FromStream(stream);
                                                    oPictureBox.Image = image;
                                                    oPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                                                    // A successfully downloaded image is written to the
                                                    // cache so it can be shown when the address is
                                                    // unreachable later.
                                                    image.Save(sTmpConfigFile);
                                                    break;
                                                }
                                            }
                                            catch
                                            {
                                                // If the download or image decoding fails, the
                                                // cached copy from an earlier apply is shown
                                                // instead, when one exists.
                                                if (File.Exists(sTmpConfigFile))
                                                {
                                                    oPictureBox.Image = Image.FromFile(sTmpConfigFile);
                                                    oPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
