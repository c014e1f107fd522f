namespace NorreLix
{
    public class TMFields : System.Collections.CollectionBase
    {
    }
    public class TMapField : TMField
    {
        public string MapField = "";
        public string LinkField = "";
        public bool LinkIsOutField = false;
    }
    public class TMapFields : System.Collections.CollectionBase
    {
        public void Add(TMapField Field) { List.Add(Field); }
    }
    public class TMSimpleComponent
    {
        public int From;
        public int To;
        public string TextAll = "";
        public string Text = "";
        public int Length;
        public bool IsOK;
        public int Level;
        public int Type;
    }
    public class TMPEntitiesFlex
    {
    }
}
namespace TMAddressCleansing.UserFileManager
{
    public class UserFileManagerPlaceholder { }
}
