namespace NorreLix
{
    /// <summary>
    /// Ordered list of the TMField items of a connection (same shape as TMOutputs).
    /// </summary>
    public class TMFields : System.Collections.CollectionBase
    {
        public void Add(TMField Field)
        {
            List.Add(Field);
        }

        public void Remove(int index)
        {
            if ((index > Count - 1) || (index < 0))
            {
                System.ApplicationException fe = new System.ApplicationException("Field error:Remove Index not valid!");
                fe.Source = "FPException";
                throw fe;
            }
            List.RemoveAt(index);
        }

        public TMField Item(int Index)
        {
            return (TMField)List[Index];
        }
    }
    /// <summary>A field of a TMap (IN or OUT) with its mapping.</summary>
    public class TMapField : TMField
    {
        public string MapField = "";
        public string LinkField = "";
        public bool LinkIsOutField = false;
    }
    public class TMapFields : System.Collections.CollectionBase
    {
        public void Add(TMapField Field)
        {
            List.Add(Field);
        }

        public TMapField Item(int Index)
        {
            return (TMapField)List[Index];
        }
    }
    /// <summary>A literal or comment span found in a TMQL script (Type 0 literal, 1 comment).</summary>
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
    /// <summary>Templates and file associations handed to the parser; no member is used yet.</summary>
    public class TMPEntitiesFlex
    {
    }
}
namespace TMAddressCleansing.UserFileManager
{
    /// <summary>Placeholder: the namespace is imported by TMQLBatchDataSource.cs, nothing in it is used.</summary>
    public class UserFileManagerPlaceholder { }
}
