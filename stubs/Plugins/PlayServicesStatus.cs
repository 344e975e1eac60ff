// Stands in for Google Play services' Status (Com.Google.Android.Gms.Common.Api), the return type of the project's
// own interface Result. In the plug-in Status implements Result; Result is declared in src/, which the stubs
// cannot see, so here Status is a plain class.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }
}
