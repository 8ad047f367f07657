using System;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;
using Act.UI;
using Act.Framework.SupplementalFiles;
using App.Storage;
using App.Models;

namespace NorvoVo.Plugin
{
  /// <summary>
  /// Title Changer Class
  /// </summary>
  public partial class TitleChanger : CPlugin
  {
    #region Internal Vars

    private ActApplication _actApp;

    /// <summary>
    /// Json
    /// </summary>
    private FileStore _jsonHandler;

    /// <summary>
    /// Configuration Interface UserControl
    /// </summary>
    private ucConfig _config;

    /// <summary>
    /// Contains different Elements from the Ribbon
    /// </summary>
    private Act.Shared.Windows.Forms.Navigation.NavBar _nvbRibbon;

    /// <summary>
    /// Original application title
    /// </summary>
    private string _title_original;

    /// <summary>
    /// Title Changer JSON Data Settings
    /// </summary>
    private PageEntry _titleChanger_JSONData;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="TitleChanger"/> class.
    /// </summary>
    public TitleChanger()
    {
      _config = new ucConfig();
      _nvbRibbon = new Act.Shared.Windows.Forms.Navigation.NavBar();
      RegisterInstance(this);
    }

    /// <summary>
    /// Gets or Sets the act application.
    /// </summary>
    /// <value>The act application.</value>
    public ActApplication ActApp
    {
      get { return _actApp; }
      set { _actApp = value; }
    }



    /// <summary>
    /// Initializes the UI.
    /// </summary>
    public void InitializeUI()
    {
      try
      {
        _titleChanger_JSONData = (PageEntry)_jsonHandler.Load();

        if (_titleChanger_JSONData != null)
        {
          _config.tbCompanyName.Text = _titleChanger_JSONData.Body;
          _config.tbTitle.Text = _titleChanger_JSONData.Title;
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }


    #region Plugin Components
    /// <summary>
    /// Gets the name of the plugin.
    /// </summary>
    /// <value></value>
    public string Name
    {
      get { return "Title Changer Plugin"; }
    }

    /// <summary>
    /// Gets the description.
    /// </summary>
    /// <value>The description.</value>
    public string Description
    {
      get { return "Allows users with administrative permissions to customize application title"; }
    }

    /// <summary>
    /// Gets the author.
    /// </summary>
    /// <value>The author.</value>
    public string Author
    {
      get { return "Example Add-ins Inc."; }
    }

    /// <summary>
    /// Gets the version.
    /// </summary>
    /// <value>The version.</value>
    public string Version
    {
      get { return "1.5.0.0"; }
    }

    /// <summary>
    /// Gets the minimum supported act version.
    /// </summary>
    /// <value>The minimum act version.</value>
    public int MinimumActVersion
    {
      get { return 13; }
    }

    /// <summary>
    /// Gets the configuration interface.
    /// </summary>
    /// <value>The configuration interface.</value>
    public UserControl ConfigurationInterface
    {
      get
      {
        // Non-administrators get no configuration page. For administrators, the fields reload from
        // storage each time it is requested.
        if (IsAdministrator())
        {
          InitializeUI();
          return _config;
        }
        else
          return null;
      }
    }

    /// <summary>
    /// Determines whether [is administrator].
    /// </summary>
    /// <returns></returns>
    public bool IsAdministrator()
    {
      if (this.ActApp.ActFramework.CurrentUser.Role.RoleID != this.ActApp.ActFramework.Roles.Role_Administrator.RoleID)
        return false;
      else
        return true;
    }

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources
    /// </summary>
    public void Dispose()
    {

    }

    #endregion

    /// <summary>
    /// Called when [act logon].
    /// </summary>
    public void OnActLogon()
    {
      // Without an activated license, no handlers are attached and the title is never changed.
      if (!NorvoVo.Lic.QLicenseManager.GetInstance.IsLicenseActivated())
        return;

      // Must be created before the handlers below run, since they and InitializeUI load through
      // it.
      _jsonHandler = new FileStore(this.GetWorkGroupPath());

      this.ActApp.CurrentViewChanged += new EventHandler(ActApp_CurrentViewChanged);
      this.ActApp.TextChanged += new EventHandler(ActApp_TextChanged);
      this.ActApp.BeforeLogoff += new EventHandler(ActApp_BeforeLogoff);
      // Called directly at logon to capture the original title and apply the stored one without
      // waiting for a title change. The handler ignores its arguments, so nulls are fine.
      ActApp_TextChanged(null, null);
      InitializeUI();
    }

    /// <summary>
    /// Handles the BeforeLogoff event of the ActApp control.
    /// </summary>
    /// <param name="o">The o.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    void ActApp_BeforeLogoff(object o, EventArgs e)
    {
      // Remove the view changed and text changed event listeners
      this.ActApp.CurrentViewChanged -= new EventHandler(ActApp_CurrentViewChanged);
      this.ActApp.TextChanged -= new EventHandler(ActApp_TextChanged);

      // Then set the text to what it was previously
      this.ActApp.Text = this._title_original;

      this.ActApp.BeforeLogoff -= new EventHandler(ActApp_BeforeLogoff);
    }


    /// <summary>
    /// Handles the CurrentViewChanged event of the ActApp control.
    /// </summary>
    /// <param name="o">The o.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    void ActApp_CurrentViewChanged(object o, EventArgs e)
    {
      // Rename the navigation bar group
      this.UpdateNavBarGroup();
    }


    /// <summary>
    /// Handles the TextChanged event of the ActApp control.
    /// </summary>
    /// <param name="o">The o.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    void ActApp_TextChanged(object o, EventArgs e)
    {
      try
      {
        //Only Run this if the Title hasn't already been gathered...
        if (string.IsNullOrEmpty(this._title_original))
          this._title_original = (string)this.ActApp.Text;

        // Reloaded on every title change, so settings saved to the shared workgroup folder take
        // effect on the next change. Null means nothing is stored, and the title is left alone.
        this._titleChanger_JSONData = (PageEntry)this._jsonHandler.Load();

        if (this._titleChanger_JSONData == null)
          return;

        // An empty custom title means the application's own title is shown.
        if (string.IsNullOrEmpty(this._titleChanger_JSONData.Title))
        {
          // No custom title, so put the original one back
          this.ActApp.TextChanged -= new EventHandler(ActApp_TextChanged);
          this.ActApp.TextChanged -= new EventHandler(ActApp_TextChanged);
          this.ActApp.Text = this._title_original;
          this.ActApp.TextChanged += new EventHandler(ActApp_TextChanged);
        }
        else if (this.ActApp.Text != this._titleChanger_JSONData.Title)
        {
          // The handler detaches itself while it sets Text so the assignment doesn't re-enter it,
          // then reattaches to catch later title changes by the application.
          this.ActApp.TextChanged -= new EventHandler(ActApp_TextChanged);
          this.ActApp.Text = this._titleChanger_JSONData.Title;
          this.ActApp.TextChanged += new EventHandler(ActApp_TextChanged);
        }
      }
      catch
      {

      }
    }

    /// <summary>
    /// Gets the work group path.
    /// </summary>
    /// <returns></returns>
    private string GetWorkGroupPath()
    {
      string path;

      // Read from supplemental types.
      path = this.ActApp.ActFramework.SupplementalFileManager.Workgroup.GetTypePath(SupplementalType.AppDesignerFiles, true);

      // Ensures a trailing separator, e.g. "C:\Work" becomes "C:\Work\".
      if (!path.Substring(path.Length - 1, 1).Equals("\\"))
        path = path + "\\";

      return path;
    }

    /// <summary>
    /// Saves this instance.
    /// </summary>
    public bool OnSave()
    {
      try
      {
        if (IsAdministrator())
        {
          FileStore jsonHandler = new FileStore(this.GetWorkGroupPath());

          // A fresh entry replaces the stored one, so both fields are always written from the text
          // boxes.
          _titleChanger_JSONData = new PageEntry();

          string nTitle = (string)this._config.tbTitle.Text;
          string nCompanyName = (string)this._config.tbCompanyName.Text;

          this._titleChanger_JSONData.Title = nTitle;
          this._titleChanger_JSONData.Body = nCompanyName;

          //Save
          jsonHandler.Save(this._titleChanger_JSONData);

          // Must follow the assignment above, because it reads the company name from the new
          // entry.
          UpdateNavBarGroup();

          // The TextChanged handler is still attached here. It reloads the saved entry, finds it
          // matches and changes nothing. For an empty title it puts the original back.
          this.ActApp.Text = this._titleChanger_JSONData.Title;

          return true;
        }
      }
      catch (Exception)
      {
        return false;
      }
      // Reached only by non-administrators, who save nothing.
      return true;
    }

    /// <summary>
    /// Sets the navigation bar group text to the company name.
    /// </summary>
    private void UpdateNavBarGroup()
    {
      try
      {
        _nvbRibbon = (Act.Shared.Windows.Forms.Navigation.NavBar)this.ActApp.Controls["NavBar1"];
        Act.Shared.Windows.Forms.Navigation.NavBarGroup grp = (Act.Shared.Windows.Forms.Navigation.NavBarGroup)this._nvbRibbon.Groups["TITLE_CHANGER"];

        // An empty company name resets the group text to its key.
        if (string.IsNullOrEmpty(this._titleChanger_JSONData.Body))
          grp.Text = "TITLE_CHANGER";
        else if (grp.Text != this._titleChanger_JSONData.Body)
          grp.Text = this._titleChanger_JSONData.Body;

        // Runs only when the rename above succeeds, so the group is renamed on the first view
        // change that has it and the handler is then dropped. If the nav bar or group isn't there
        // yet, the exception skips this line and the next view change tries again.
        this.ActApp.CurrentViewChanged -= new EventHandler(ActApp_CurrentViewChanged);
      }
      catch (Exception)
      {

      }
    }
  }
}
