// Stand-in for the DevExpress combo editors: a WinForms ComboBox and CheckedListBox whose
// Properties.Items are the control's own item lists.
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : System.Windows.Forms.ComboBox
    {
        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox(Items);
        }

        public RepositoryItemComboBox Properties { get; private set; }
    }

    /// <summary>
    /// Unlike the DevExpress editor, which is a drop-down with check boxes, this stub is an
    /// always-open WinForms checked list.
    /// </summary>
    public class CheckedComboBoxEdit : CheckedListBox
    {
        public CheckedComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox(Items);
        }

        public RepositoryItemComboBox Properties { get; private set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox : RepositoryItem
    {
        public RepositoryItemComboBox(IList items)
        {
            Items = items;
        }

        public IList Items { get; private set; }
    }
}
