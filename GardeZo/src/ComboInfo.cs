/// <summary>
/// Holds two display texts and two integer IDs so one object can serve as a list item. ToString
/// picks the shown text by ReturnStringType: 3 and 4 join both texts with " - " in opposite orders,
/// and any value outside 1 to 4 falls back to Description, as 1 does. For example, "A", "B" and
/// type 4 give "B - A".
/// </summary>
public class ComboInfo
{
	public string Description;
    public string DescriptionExt;
	public int RowID;
    public int DisplayID;
    public int ReturnStringType = 1;

    public ComboInfo(string strDescription, string strDescriptionExt, int intRowID, int intDisplayID, int intReturnStringType)
	{
		Description = strDescription;
        DescriptionExt = strDescriptionExt;
        RowID = intRowID;
        DisplayID = intDisplayID;
        ReturnStringType = intReturnStringType;
	}

    public override string ToString()
    {
        switch (ReturnStringType)
        {
            case 1:   // Description only
                return Description;
            case 2:   // Descriptionext only
                return DescriptionExt;
            case 3:   // Description - Descriptionext
                return Description + " - " + DescriptionExt;
            case 4:   // Descriptionext - Description
                return DescriptionExt + " - " + Description;
            default:  // Description ONLY
                return Description;
        }
    }
}
