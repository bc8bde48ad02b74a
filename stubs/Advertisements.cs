// Stand-in for the Unity Ads namespace UnityEngine.Advertisements: ShopManager only imports it.
namespace UnityEngine.Advertisements
{
}
