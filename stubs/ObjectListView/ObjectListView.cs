// Stand-in for the ObjectListView control family (FastObjectListView, ObjectListView, OLVColumn): a
// plain ListView whose rows are model objects shown through each column's AspectName, written from
// the calls in src/.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }

        public bool FillsFreeSpace { get; set; }

        internal string GetText(object model)
        {
            if (model == null || string.IsNullOrEmpty(AspectName))
            {
                return "";
            }
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
            var type = model.GetType();
            var property = type.GetProperty(AspectName, flags);
            var field = property == null ? type.GetField(AspectName, flags) : null;
            var value = property != null ? property.GetValue(model, null) : field != null ? field.GetValue(model) : null;
            return value == null || value is Image ? "" : value.ToString();
        }
    }

    public class ObjectListView : ListView, System.ComponentModel.ISupportInitialize
    {
        public enum ColumnSelectBehaviour
        {
            Submenu
        }

        public ObjectListView()
        {
            AllColumns = new List<OLVColumn>();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public List<OLVColumn> AllColumns { get; private set; }

        public bool CellEditUseWholeCell { get; set; }

        public bool HeaderUsesThemes { get; set; }

        public bool HeaderWordWrap { get; set; }

        public Color HighlightBackgroundColor { get; set; }

        public Color HighlightForegroundColor { get; set; }

        public bool IncludeColumnHeadersInCopy { get; set; }

        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }

        public bool ShowImagesOnSubItems { get; set; }

        public bool UseExplorerTheme { get; set; }

        public bool UseFiltering { get; set; }

        // Kept apart from ListView.VirtualMode: the rows are always real items here.
        public new bool VirtualMode { get; set; }

        public object SelectedObject
        {
            get { return SelectedItems.Count > 0 ? SelectedItems[0].Tag : null; }
        }

        public void AddObject(object model)
        {
            var item = new ListViewItem { Tag = model };
            Fill(item);
            Items.Add(item);
        }

        public void RefreshObject(object model)
        {
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                if (ReferenceEquals(Items[i].Tag, model))
                {
                    Fill(Items[i]);
                }
            }
        }

        public int GetItemCount()
        {
            return Items.Count;
        }

        public void ClearObjects()
        {
            Items.Clear();
        }

        private void Fill(ListViewItem item)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                var column = Columns[i] as OLVColumn;
                string text = column == null ? "" : column.GetText(item.Tag);
                if (i == 0)
                {
                    item.Text = text;
                }
                else if (i < item.SubItems.Count)
                {
                    item.SubItems[i].Text = text;
                }
                else
                {
                    item.SubItems.Add(text);
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            var fill = Columns.OfType<OLVColumn>().Where(c => c.FillsFreeSpace).ToList();
            if (fill.Count > 0)
            {
                int free = ClientSize.Width - Columns.Cast<ColumnHeader>().Where(c => !fill.Contains(c)).Sum(c => c.Width);
                fill.ForEach(c => c.Width = Math.Max(30, free / fill.Count));
            }
        }
    }

    public class FastObjectListView : ObjectListView
    {
    }
}
