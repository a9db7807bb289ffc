/*
 * Caches a game-over interstitial whenever a level loads. On each physics step it shows that
 * interstitial when no object tagged PlayerWorm exists, the scene is not the splash screen, world
 * map or menu, enable is set, and five minutes have passed since the last one.
 */
using UnityEngine;
using ChartboostSDK;
using System;

public class ChartboostPersistentObject : MonoBehaviour
{
    public bool enable = true;
    private static int minutesBetweenAds = 5;
    /// <summary>
    /// Starts five minutes in the past, so the first qualifying death can show an ad at once.
    /// </summary>
    private DateTime lastShown = System.DateTime.Now.AddMinutes(-minutesBetweenAds);

    void OnLevelWasLoaded(int level)
    {
        Debug.Log("Level " + level + " has been loaded!");
        Chartboost.cacheInterstitial(CBLocation.GameOver);
    }

    void FixedUpdate()
    {

        TimeSpan diff = System.DateTime.Now - lastShown;

        if (GameObject.FindGameObjectsWithTag("PlayerWorm").Length <= 0 // player is dead
            &&
            Application.loadedLevelName != "SplashScreen"
            &&
            Application.loadedLevelName != "WorldMap"
            &&
            Application.loadedLevelName != "Menu"
            &&
            diff.TotalMinutes >= minutesBetweenAds &&
            this.enable
            ) {
            Debug.Log("No worms are alive! Showing ad because it's been " + diff.TotalMinutes + " minutes since the last one!");
            Chartboost.showInterstitial(CBLocation.GameOver);
            lastShown = System.DateTime.Now;
        }

    }
}
