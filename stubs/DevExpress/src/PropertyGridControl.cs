// Stand-in for DevExpress.XtraVerticalGrid.PropertyGridControl: shows the selected object in a
// WinForms PropertyGrid and keeps the grid's rows as DevExpress does in categorized mode: one row
// per category, each holding one child row per browsable property, to which an editor can be set.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    public class PropertyGridControl : UserControl
    {
        PropertyGrid view = new PropertyGrid();
        object selectedObject;

        public PropertyGridControl()
        {
            Rows = new VGridRows();
            view.Dock = DockStyle.Fill;
            view.PropertySort = PropertySort.Categorized;
            view.ToolbarVisible = false;
            Controls.Add(view);
        }

        public VGridRows Rows { get; private set; }

        public object SelectedObject
        {
            get { return selectedObject; }
            set
            {
                selectedObject = value;
                VGridRows rows = new VGridRows();
                if (value != null)
                {
                    foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(value, new System.Attribute[] { BrowsableAttribute.Yes }))
                    {
                        BaseRow category = null;
                        foreach (BaseRow row in rows)
                        {
                            if (row.Properties.Caption == property.Category)
                            {
                                category = row;
                            }
                        }
                        if (category == null)
                        {
                            category = new BaseRow("", property.Category);
                            rows.Add(category);
                        }
                        category.ChildRows.Add(new BaseRow(property.Name, property.DisplayName));
                    }
                }
                Rows = rows;
                view.SelectedObject = value;
            }
        }
    }
}

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class VGridRows : Collection<BaseRow>
    {
    }

    public class BaseRow
    {
        public BaseRow(string fieldName, string caption)
        {
            ChildRows = new VGridRows();
            Properties = new RowProperties();
            Properties.FieldName = fieldName;
            Properties.Caption = caption;
        }

        public VGridRows ChildRows { get; private set; }
        public RowProperties Properties { get; private set; }
    }

    public class RowProperties
    {
        public string FieldName;
        public string Caption;
        /// <summary>
        /// Setting RowEdit changes nothing on screen in this stub, as the WinForms PropertyGrid
        /// never reads it; in DevExpress it sets the row's editor.
        /// </summary>
        public RepositoryItem RowEdit;
    }
}
