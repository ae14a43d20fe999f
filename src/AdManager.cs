/*
 * Plays a "video" ad when the ad service is ready, at most once every 600 seconds. It saves the
 * time of the last ad shown in PlayerPrefs under "lastAd". With no saved time, the first ad plays
 * as soon as one is ready.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Advertisement.Initialize("YOUR_GAME_ID");
    }

    public void ShowAdd()
    {
        
        string curr = PlayerPrefs.GetString("lastAd");
        if (curr != String.Empty)
        {
            // The saved time minus now is negative, so it is flipped to get the seconds elapsed.
            // For example, an ad 700 seconds ago gives -700, then 700, which passes the check.
            DateTime lastAd = DateTime.Parse(curr);
            double rozdilcasu = (lastAd - DateTime.Now).TotalSeconds;
            rozdilcasu = rozdilcasu * -1;
            // The timestamp is taken before Show.
            string now = DateTime.Now.ToString();
            Debug.Log(rozdilcasu + " temp");

            if (Advertisement.IsReady("video") && rozdilcasu > 600) {
                Advertisement.Show("video");

                PlayerPrefs.SetString("lastAd", now);
                Debug.Log(Advertisement.GetPlacementState());
                Debug.Log("Ukaž reklamu");

            }

            else
            {
                Debug.Log("Ad není připraven");
            }

            
        }
        else
        {
            Debug.Log(Advertisement.GetPlacementState());
            Debug.Log("Ukaž reklamu");
            string now = DateTime.Now.ToString();
            Debug.Log(now + " save");

            if (Advertisement.IsReady("video")) {

                Advertisement.Show("video");

                PlayerPrefs.SetString("lastAd", now);
               
            }

            else
            {
                Debug.Log("Ad není připraven");
            }

        }

    }
}
