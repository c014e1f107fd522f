// Stand-in for the DevExpress repository items (the editor settings a grid row uses).
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem
    {
        public bool AutoHeight = true;
        public string Name = "";
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public RepositoryItemTextEdit()
        {
            Mask = new MaskProperties();
        }

        // The GardeZo files reach the mask through Properties, as on an editor.
        public RepositoryItemTextEdit Properties { get { return this; } }

        public MaskProperties Mask { get; private set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
    }

    public class RepositoryItemLookUpEdit : RepositoryItem
    {
        public object DataSource;
        public string DisplayMember = "";
        public string ValueMember = "";
        public TextEditStyles TextEditStyle = TextEditStyles.Standard;
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public class MaskProperties
    {
        public bool BeepOnError;
        public string EditMask = "";
        public MaskType MaskType = MaskType.None;
    }

    public enum MaskType
    {
        None,
        Numeric
    }
}
