// Stand-in for UnityEngine.UI. The scripts use the namespace but call none of its types; this
// marker only makes the namespace exist.
namespace UnityEngine.UI
{
    internal static class Marker
    {
    }
}
