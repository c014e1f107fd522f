// Stand-in for DevExpress.LookAndFeel: a look-and-feel is a skin name that can be copied.
namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public string SkinName = "";

        public void Assign(UserLookAndFeel source)
        {
            SkinName = source.SkinName;
        }
    }

    public interface ISupportLookAndFeel
    {
        UserLookAndFeel LookAndFeel { get; }
    }
}

// Stand-in: GardeZo imports these namespaces but uses nothing from them.
namespace DevExpress.XtraSplashScreen
{
    internal static class NamespaceMarker { }
}

namespace DevExpress.Utils.Menu
{
    internal static class NamespaceMarker { }
}
