using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Act.UI;
using NorvoVo.IconChanger;
using Xunit;

namespace Tests
{
    /// <summary>The icon changer (005): its image in the navigation bar's group picture box.</summary>
    public class IconChangerTests
    {
        private static Image GroupPicture(ActApplication app)
        {
            return ((PictureBox)app.Controls["NavBar1"].Controls["pbGroupImage"]).Image;
        }

        /// <summary>Logs on again to the same database; InitializeUI is what logon runs past the licence check.</summary>
        private static IconChanger Logon(string database)
        {
            IconChanger plugin = new IconChanger { ActApp = Support.Start(database) };
            plugin.InitializeUI();
            return plugin;
        }

        [Fact]
        public void ChosenLocalImageIsSavedShownAndReloadedAndItsCopyStandsInForAMissingFile()
        {
            string image = Path.Combine(Path.GetTempPath(), "norvovo-test-image.png");
            using (Bitmap bitmap = new Bitmap(4, 3))
                bitmap.Save(image, ImageFormat.Png);
            ActApplication app = Support.Start(Support.Database());
            IconChanger plugin = Logon(app.PADFileToOpen);
            File.Delete((string)Support.Get(plugin, "sTmpConfigFile"));
            ucIconChanger page = (ucIconChanger)plugin.ConfigurationInterface;
            page.rbLocal.Checked = true;
            page.tbFilePath.Text = image;
            page.ckbSaveLocalCopy.Checked = true;

            Assert.True(plugin.OnSave());
            Assert.Equal(new Size(4, 3), GroupPicture(plugin.ActApp).Size);

            IconChanger next = Logon(app.PADFileToOpen);
            ucIconChanger read = (ucIconChanger)next.ConfigurationInterface;
            Assert.Equal(new object[] { image, true, true }, new object[] { read.tbFilePath.Text, read.rbLocal.Checked, read.ckbSaveLocalCopy.Checked });
            Assert.Equal(new Size(4, 3), GroupPicture(next.ActApp).Size);

            File.Delete(image);
            Assert.Equal(new Size(4, 3), GroupPicture(Logon(app.PADFileToOpen).ActApp).Size);
        }
    }
}
