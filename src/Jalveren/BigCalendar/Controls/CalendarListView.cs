/*
 * Shows a tree of calendar categories, each with its calendars as child nodes, read once from
 * CalendarManager when the control is built. Category nodes start checked, and calendar nodes
 * follow their IsActive flag. Any check change at either level raises CheckedChanged.
 * CheckedCalendars reports the calendars whose own node and category node are both checked.
 * SelectedNodeItem selects a node by its Tag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DesktopiCalendar.Kernel.Calendars;
namespace Jalveren.BigCalendar.Controls
{
    /// <summary>
    /// 日历列表：分类下列出各日历，可带复选框，勾选变化时发出CheckedChanged
    /// </summary>
    public class CalendarListView : UserControl
    {
        private Label labelTitle = new Label();
        private TreeView tree = new TreeView();
        public event EventHandler CheckedChanged;

        public CalendarListView(bool checkBoxes)
        {
            labelTitle.Dock = DockStyle.Top;
            labelTitle.Visible = false;
            tree.Dock = DockStyle.Fill;
            tree.CheckBoxes = checkBoxes;
            // Checking a category neither checks nor unchecks its calendars; each node's tick is
            // kept on its own.
            tree.AfterCheck += delegate { if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty); };
            Controls.Add(tree);
            // Added after the tree, so the label docks first along the top and the tree fills the
            // rest.
            Controls.Add(labelTitle);
            CalendarManager cals = CalendarManager.Instance();
            // With no category list the tree stays empty.
            if (cals.ListCategory == null) return;
            foreach (CalendarCategory category in cals.ListCategory)
            {
                TreeNode node = tree.Nodes.Add(category.Name);
                node.Tag = category;
                node.Checked = true;
                foreach (CalendarInfo info in category.ListItem)
                {
                    TreeNode item = node.Nodes.Add(info.Name);
                    item.Tag = info;
                    item.Checked = info.IsActive;
                }
                node.Expand();
            }
        }

        public string Title
        {
            // Null or empty text hides the label, so the tree takes the whole control.
            set { labelTitle.Text = value; labelTitle.Visible = !string.IsNullOrEmpty(value); }
        }

        /// <summary>
        /// 勾选的日历（日历和它的分类都勾选）
        /// </summary>
        public List<CalendarInfo> CheckedCalendars
        {
            get
            {
                List<CalendarInfo> list = new List<CalendarInfo>();
                foreach (TreeNode node in tree.Nodes)
                    foreach (TreeNode item in node.Nodes)
                        if (node.Checked && item.Checked) list.Add((CalendarInfo)item.Tag);
                return list;
            }
        }

        /// <summary>
        /// 选中的分类或日历（节点的Tag），null为不选
        /// </summary>
        public object SelectedNodeItem
        {
            set
            {
                // Cleared first so that a value matching no Tag leaves nothing selected. Tags are
                // compared by reference, and if several nodes match, the last one wins.
                tree.SelectedNode = null;
                foreach (TreeNode node in tree.Nodes)
                {
                    if (node.Tag == value) tree.SelectedNode = node;
                    foreach (TreeNode item in node.Nodes)
                        if (item.Tag == value) tree.SelectedNode = item;
                }
            }
        }
    }
}
