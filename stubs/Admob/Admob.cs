// Stand-in for the AdMob plug-in: not its code, and it shows no ads. ShowHideBanner says whether
// the banner is hidden (PlayerPrefs FA_BANNER is 1, the player bought a pack) or shown.
using UnityEngine;

public class Admob
{
    static Admob instance;

    public static Admob Instance { get { return instance ?? (instance = new Admob()); } }

    public void ShowHideBanner()
    {
        Debug.Log(PlayerPrefs.GetInt("FA_BANNER", 0) == 1 ? "Admob: banner hidden" : "Admob: banner shown");
    }
}
