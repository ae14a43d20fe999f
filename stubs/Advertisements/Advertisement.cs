// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no network; an ad is ready once
// initialised, and each one shown is counted and logged.
namespace UnityEngine.Advertisements
{
    public enum PlacementState { Ready, NotAvailable }

    public static class Advertisement
    {
        static bool initialized;
        public static int Shown;
        public static void Initialize(string gameId) => initialized = true;
        public static bool IsReady(string placementId) => initialized;
        public static PlacementState GetPlacementState() => initialized ? PlacementState.Ready : PlacementState.NotAvailable;
        public static void Show(string placementId)
        {
            Shown++;
            Debug.Log("Ad shown: " + placementId);
        }
    }
}
