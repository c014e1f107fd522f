/*
 * Process-wide mutable defaults: a flag, a host:port server address, and a SQL Server connection
 * string using Windows authentication.
 */
namespace GardeZo
{
   public static class WCFSettings
    {
       public static bool ISWCF = false;
       public static string SERVER = "localhost:42225";

       public static string CONNECTIONSTRING = "Data Source=localhost;Initial Catalog=CALLEDOR;integrated security=SSPI;persist security info=False;Trusted_Connection=Yes;Connect Timeout=15";
    }
}
