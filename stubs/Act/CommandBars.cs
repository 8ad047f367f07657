// Stand-in for the CRM SDK's command bars, part of stubs/Act. Each bar is shown as a menu strip on
// the stand-in main window; clicking an item runs the command registered under the item's name.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Act.UI;

namespace Act.UI.Core
{
    public class Explorer
    {
        internal Explorer(params CommandBar[] bars)
        {
            CommandBarCollection = new CommandBarCollection(bars);
        }

        public CommandBarCollection CommandBarCollection { get; private set; }
    }

    public class CommandBarCollection
    {
        private readonly CommandBar[] bars;

        internal CommandBarCollection(CommandBar[] bars)
        {
            this.bars = bars;
        }

        public CommandBar this[string name]
        {
            get { return Array.Find(bars, b => b.Name == name); }
        }
    }

    public class CommandBar
    {
        internal readonly MenuStrip Strip = new MenuStrip();

        internal CommandBar(string name)
        {
            Name = name;
            Strip.Name = name;
            ControlCollection = new CommandBarControlCollection(Strip.Items);
        }

        public string Name { get; private set; }
        public CommandBarControlCollection ControlCollection { get; private set; }
    }

    /// <summary>The controls of a bar or of a menu; a name is found at any depth below it.</summary>
    public class CommandBarControlCollection
    {
        private readonly List<CommandBarControl> controls = new List<CommandBarControl>();
        private readonly ToolStripItemCollection items;

        internal CommandBarControlCollection(ToolStripItemCollection items)
        {
            this.items = items;
        }

        public CommandBarControl this[string name]
        {
            get { return Find(name); }
        }

        /// <summary>Adds the control at the given place; a control already here moves there.</summary>
        public void Add(CommandBarControl control, int index = int.MaxValue)
        {
            Remove(control);
            index = Math.Min(index, controls.Count);
            controls.Insert(index, control);
            items.Insert(index, control.Item);
        }

        public void Remove(CommandBarControl control)
        {
            if (control != null && controls.Remove(control))
                items.Remove(control.Item);
        }

        public CommandBarControl Find(string name)
        {
            foreach (CommandBarControl control in controls)
            {
                CommandBarControl found = control.Name == name ? control : control.SubItems.Find(name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public class CommandBarControl
    {
        public enum ItemDisplayStyle
        {
            ImageOnButtonAndMenu,
            ImageAndText,
            SmallIconAndText
        }

        internal readonly ToolStripMenuItem Item = new ToolStripMenuItem();
        internal readonly CommandBarControlCollection SubItems;
        private Icon icon;

        internal CommandBarControl(string caption, string toolTip, EventHandler click, string name, Image image)
        {
            Name = name;
            Item.Name = name;
            Item.Text = caption;
            Item.ToolTipText = toolTip;
            Item.Image = image;
            SubItems = new CommandBarControlCollection(Item.DropDownItems);
            if (click != null)
                Item.Click += click;
            // A click runs the command registered under this control's name.
            Item.Click += (sender, e) => { if (ActApplication.Instance != null) ActApplication.Instance.ExecuteCommand(Name); };
        }

        public string Name { get; private set; }
        public ItemDisplayStyle DisplayStyle { get; set; }
        public bool HasSeparator { get; set; }
        public CommandBarControlCollection Parent { get; set; }

        public Icon Icon
        {
            get { return icon; }
            set
            {
                icon = value;
                Item.Image = value == null ? null : value.ToBitmap();
            }
        }

        public void AddSubItem(CommandBarControl control)
        {
            SubItems.Add(control);
        }

        public void AddSubItem(CommandBarControl control, int index)
        {
            SubItems.Add(control, index);
        }

        public void RemoveSubItem(CommandBarControl control)
        {
            SubItems.Remove(control);
        }
    }

    public class CommandBarButton : CommandBarControl
    {
        public CommandBarButton(string caption, string toolTip, EventHandler click, string commandName, Image image, Image largeImage)
            : base(caption, toolTip, click, commandName, image)
        {
        }
    }
}
