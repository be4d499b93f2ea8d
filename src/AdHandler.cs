/*
 * Wraps Unity Ads: the service is initialised in Start, and AdInput shows the "rewardedVideo"
 * placement for any event name except "Death", which uses the default placement. The event name is
 * kept in currAdEvent so the result callback can decide the reward. A finished "Menu" or
 * "Universal" ad adds one credit of type 1.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdHandler : MonoBehaviour
{
    public static AdHandler instance;

    static string gameID = "YOUR_GAME_ID";

    string currAdEvent;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        Initialize();
    }
    void Initialize()
    {
        Advertisement.Initialize(gameID);
    }
    public void AdInput(string _adEvent)
    {
        currAdEvent = _adEvent;

        // When the placement ShowAd plays is not ready the request is dropped silently, though
        // the event name is still stored for the next result.
        if (currAdEvent != "Death" ? Advertisement.IsReady("rewardedVideo") : Advertisement.IsReady())
        {
            ShowAd();
        }
    }
    void ShowAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleAdResult;

        // The default placement is shown without options, so HandleAdResult never runs for "Death"
        // ads.
        if(currAdEvent != "Death")
        {
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            Advertisement.Show();
        }
    }
    /// <summary>
    /// Skipped and failed results only log, and finished ads for other event names give nothing.
    /// </summary>
    void HandleAdResult(ShowResult _result)
    {
        if (_result == ShowResult.Finished)
        {
            if(currAdEvent == "Menu")
            {
                DataHandler.instance.AddCredits(1, 1);
            }
            if (currAdEvent == "Universal")
            {
                DataHandler.instance.AddCredits(1, 1);
            }
        }

        else if (_result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }
        else if (_result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }
}
