/*
 * Wraps a read-only DataGridView that selects one whole row at a time. It keeps a parallel list of
 * Items, so grid row i holds the object at items[i]. AddItem, AddGreyItem, ClearItems and
 * ClearColumns change both together, and the index-based SelectedIndex and SelectedItem rely on
 * that pairing. The grid's selection, double-click and mouse-up events are raised again with this
 * control as the sender.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace XenAdmin.Controls
{
    /// <summary>
    /// A list of rows with column headers, around a DataGridView. Each row holds an object.
    /// </summary>
    public class HeaderListBox : UserControl
    {
        public class Item
        {
            public readonly object TheObject;

            public Item(object theObject)
            {
                TheObject = theObject;
            }
        }

        private readonly DataGridView dataGridView;
        /// <summary>
        /// Index i here matches grid row i. Items exposes this list directly, so code that changes
        /// it must also change the grid rows to match.
        /// </summary>
        private readonly List<Item> items = new List<Item>();

        public event EventHandler SelectedIndexChanged;
        public event EventHandler CellMouseDoubleClick;
        public event EventHandler DataGridView_MouseUp;

        public bool DragRowEnabled { get; set; }
        public bool Selectable { get; set; }

        public HeaderListBox()
        {
            dataGridView = new DataGridView();
            dataGridView.Dock = DockStyle.Fill;
            dataGridView.ReadOnly = true;
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;
            dataGridView.AllowUserToResizeRows = false;
            dataGridView.RowHeadersVisible = false;
            dataGridView.MultiSelect = false;
            dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView.BackgroundColor = SystemColors.Window;
            dataGridView.SelectionChanged += delegate { OnSelectedIndexChanged(); };
            dataGridView.CellMouseDoubleClick += delegate(object sender, DataGridViewCellMouseEventArgs e)
            {
                // RowIndex is -1 for a column header, so double-clicking a header is not passed
                // on.
                if (e.RowIndex >= 0 && CellMouseDoubleClick != null)
                    CellMouseDoubleClick(this, e);
            };
            dataGridView.MouseUp += delegate(object sender, MouseEventArgs e)
            {
                if (DataGridView_MouseUp != null)
                    DataGridView_MouseUp(this, e);
            };
            Controls.Add(dataGridView);
        }

        public DataGridView DataGridViewObject
        {
            get { return dataGridView; }
        }

        public bool VirtualMode
        {
            get { return dataGridView.VirtualMode; }
            set { dataGridView.VirtualMode = value; }
        }

        public List<Item> Items
        {
            get { return items; }
        }

        public int SelectedIndex
        {
            // MultiSelect is off, so at most one row is selected. The value is -1 when none is.
            get { return dataGridView.SelectedRows.Count > 0 ? dataGridView.SelectedRows[0].Index : -1; }
            set
            {
                // An out-of-range value clears the selection instead of throwing. This includes
                // the -1 that SelectedItem passes when nothing matches.
                if (value < 0 || value >= dataGridView.Rows.Count)
                {
                    dataGridView.ClearSelection();
                    return;
                }
                // Cells[0] needs at least one column. Setting CurrentCell moves the grid's current
                // cell to that row as well as selecting it.
                dataGridView.CurrentCell = dataGridView.Rows[value].Cells[0];
                dataGridView.Rows[value].Selected = true;
            }
        }

        public object SelectedItem
        {
            // The check against items.Count covers a grid row that has no matching Item.
            get { return SelectedIndex < 0 || SelectedIndex >= items.Count ? null : items[SelectedIndex].TheObject; }
            // The first item whose object Equals the value is selected. With no match, FindIndex
            // gives -1, which clears the selection.
            set { SelectedIndex = items.FindIndex(delegate(Item item) { return item.TheObject.Equals(value); }); }
        }

        public DataGridViewColumn AddColumn(string header, DataGridViewAutoSizeColumnMode mode)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.HeaderText = header;
            column.AutoSizeMode = mode;
            // Columns cannot be sorted, so rows stay in the order they were added and stay paired
            // with items.
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridView.Columns.Add(column);
            return column;
        }

        public void ClearColumns()
        {
            // Rows and items are emptied before the columns go, leaving both lists empty together.
            ClearItems();
            dataGridView.Columns.Clear();
        }

        public void ClearItems()
        {
            items.Clear();
            dataGridView.Rows.Clear();
        }

        public void AddItem(object theObject, string[] cells)
        {
            items.Add(new Item(theObject));
            dataGridView.Rows.Add(cells);
        }

        /// <summary>
        /// Adds a row whose text is grey.
        /// </summary>
        public void AddGreyItem(object theObject, string[] cells)
        {
            AddItem(theObject, cells);
            // The row just added is the last one, so Count - 1 addresses it.
            dataGridView.Rows[dataGridView.Rows.Count - 1].DefaultCellStyle.ForeColor = SystemColors.GrayText;
        }

        public void AutoResizeColumns()
        {
            dataGridView.AutoResizeColumns();
        }

        private void OnSelectedIndexChanged()
        {
            // The dispose checks stop handlers from running while the control is being torn down.
            if (SelectedIndexChanged != null && !Disposing && !IsDisposed)
                SelectedIndexChanged(this, EventArgs.Empty);
        }
    }
}
