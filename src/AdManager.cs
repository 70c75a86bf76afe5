using UnityEngine;

/// <summary>
/// Fronts the ad network. One instance lives across scenes; a later copy destroys itself.
/// UIManager counts clears in interstitialCount, which ShowInterstitial sets back to 0.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager instance;
    public static int interstitialCount;

    public bool awakePromoLoaded;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // TitleManager shows its panel once the launch promotion has arrived.
        AdNetwork.Show("launch promotion", () => awakePromoLoaded = true);
    }

    public void DestroyAwakePromotion()
    {
        awakePromoLoaded = false;
        AdNetwork.Hide("launch promotion");
    }

    public void ShowBanner(bool show)
    {
        if (show)
            AdNetwork.Show("banner");
        else
            AdNetwork.Hide("banner");
    }

    public void ShowRectangle(bool show)
    {
        if (show)
            AdNetwork.Show("rectangle");
        else
            AdNetwork.Hide("rectangle");
    }

    public void ShowInterstitial()
    {
        AdNetwork.Show("interstitial");
        interstitialCount = 0;
    }

    /// <summary>
    /// The placement names the screen that gets the result: "picture" is the picture album.
    /// </summary>
    public void ShowRewardedVideo(string placement)
    {
        AdNetwork.Show("rewarded video " + placement, () =>
        {
            if (placement == "picture")
                FindObjectOfType<PictureLibraryManager>().ReturnReward();
        }, () =>
        {
            if (placement == "picture")
                FindObjectOfType<PictureLibraryManager>().OpenCantLoad();
        });
    }
}
