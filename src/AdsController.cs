using System;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the rewarded video. onVideoFinished is called only when the player watched it to the
/// end.
/// </summary>
public class AdsController
{
    private const string PlacementId = "rewardedVideo";

    private static AdsController _instance;

    public Action onVideoFinished;

    public static AdsController Instance()
    {
        if (_instance == null)
        {
            _instance = new AdsController();
        }
        return _instance;
    }

    public void TryToShowVideoBanner()
    {
        if (Advertisement.IsReady(PlacementId))
        {
            Advertisement.Show(PlacementId, new ShowOptions { resultCallback = _HandleShowResult });
        }
    }

    private void _HandleShowResult(ShowResult result)
    {
        // Skipped and failed videos give nothing.
        if (result == ShowResult.Finished && onVideoFinished != null)
        {
            onVideoFinished();
        }
    }
}
