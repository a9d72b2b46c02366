/*
 * Static entry points for an offer wall; both private hooks have empty bodies, so Initialize and
 * Show have no effect.
 */
using UnityEngine;


public class MoreGames : MonoBehaviour
{
    private static void OfferWall_InitializeDataService(string pszURL)
    {
    }

    private static void OfferWall_ShowOfferWallModal(string uOrientationFlags)
    {
    }

    public static void Initialize(string URL)
    {
        OfferWall_InitializeDataService(URL);
    }

    public static void Show(string orientation)
    {
        OfferWall_ShowOfferWallModal(orientation);
    }
}
