using UnityEngine.Advertisements;

/// <summary>
/// Receives the outcome of an interstitial or rewarded video shown through AdsController.
/// </summary>
public delegate void AdsCallback(ShowResult result);
