// Stand-in for the CRM's navigation bar and layouts, part of stubs/Act: a panel on the left of
// the window with the group picture box, one group per view (a click shows that view) and the
// group an add-in may rename; and the contact, company, group and opportunity layouts of the
// JSON database, with the one in use for each.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Act.UI.Designer.Layout;

namespace Act.Shared.Windows.Forms.Navigation
{
    public class NavBar : Panel
    {
        private readonly Dictionary<string, NavBarGroup> groups = new Dictionary<string, NavBarGroup>();

        public NavBar()
        {
            Width = 150;
            PictureBox picture = new PictureBox { Name = "pbGroupImage", Bounds = new Rectangle(10, 10, 130, 60), BorderStyle = BorderStyle.FixedSingle };
            Controls.Add(picture);
        }

        public Dictionary<string, NavBarGroup> Groups
        {
            get { return groups; }
        }

        internal NavBarGroup AddGroup(string key, EventHandler click)
        {
            LinkLabel label = new LinkLabel { Name = key, Text = key, Bounds = new Rectangle(10, 80 + 24 * groups.Count, 130, 20) };
            if (click != null)
                label.LinkClicked += (s, e) => click(s, e);
            Controls.Add(label);
            return groups[key] = new NavBarGroup(label);
        }
    }

    public class NavBarGroup
    {
        private readonly Label label;

        internal NavBarGroup(Label label)
        {
            this.label = label;
        }

        public string Text
        {
            get { return label.Text; }
            set { label.Text = value; }
        }
    }
}

namespace Act.UI.Designer.Layout
{
    public enum LayoutType
    {
        ltContact,
        ltCompany,
        ltGroup,
        ltOpportunity
    }

    public class LayoutFileInfo
    {
        public string layoutName;
        public LayoutType Type;
    }
}

namespace Act.UI.LayoutDesigner
{
    public class UILayoutDesignerManager
    {
        private readonly List<LayoutFileInfo> layouts;
        private readonly Dictionary<LayoutType, LayoutFileInfo> current = new Dictionary<LayoutType, LayoutFileInfo>();

        internal UILayoutDesignerManager(List<LayoutFileInfo> layouts)
        {
            this.layouts = layouts;
        }

        public LayoutFileInfo[] GetAvailableLayouts(LayoutType type)
        {
            return layouts.Where(l => l.Type == type).ToArray();
        }

        /// <summary>The layout in use; the first of its type until another is set.</summary>
        public LayoutFileInfo GetCurrentLayout(LayoutType type)
        {
            LayoutFileInfo layout;
            return current.TryGetValue(type, out layout) ? layout : GetAvailableLayouts(type).FirstOrDefault();
        }

        public void SetCurrentLayout(LayoutFileInfo layout)
        {
            current[layout.Type] = layout;
        }
    }
}
