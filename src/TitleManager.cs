/*
 * Title screen. It picks the logo sprite for the system language, shows the loading panel and
 * connects the Tenjin SDK, then waits in FixedUpdate for AdManager's startup promotion. If the
 * promotion loads, the panel is hidden and the promotion shown. If 150 ticks pass without it, the
 * panel is hidden and the promotion destroyed. The start button opens Opening on the first run and
 * StageSelect once FirstOpen is 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TitleManager : MonoBehaviour
{
    public Image logo;

    public Sprite logo_jp;
    public Sprite logo_en;
    public Sprite logo_cn;
    public Sprite logo_tw;
    public Sprite logo_ko;

    public GameObject loadPanel;

    public GameObject awakePromoPanel;

    bool updateCancel;

    float time;

    void Start()
    {
        // 言語設定
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            logo.sprite = logo_jp;
        }
        else if (Application.systemLanguage == SystemLanguage.English)
        {
            logo.sprite = logo_en;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            logo.sprite = logo_cn;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            logo.sprite = logo_tw;
        }
        else if (Application.systemLanguage == SystemLanguage.Korean)
        {
            logo.sprite = logo_ko;
        }
        else
        {
            logo.sprite = logo_en;
        }

        loadPanel.SetActive(true);

        BaseTenjin instance = Tenjin.getInstance("YOUR_TENJIN_API_KEY");

        instance.Connect();
    }

    void FixedUpdate()
    {
        // Counts physics ticks, not seconds; at Unity's default 0.02 s fixed step, 150 ticks is 3
        // seconds.
        time++;

        // AwakePromotionの取得に成功したら、アンロード
        if (AdManager.instance.awakePromoLoaded && !updateCancel)
        {
            loadPanel.SetActive(false);
            // updateCancel lets each branch run at most once, so a promotion that arrives after
            // the timeout is ignored.
            updateCancel = true;
            awakePromoPanel.SetActive(true);
        }

        // 指定時間内にAwakePromotionの取得に失敗したら、アンロード
        if (time >= 150f && !AdManager.instance.awakePromoLoaded && !updateCancel)
        {
            updateCancel = true;
            loadPanel.SetActive(false);
            AdManager.instance.DestroyAwakePromotion();
        }
    }

    public void TapCancel_AwakePromo()
    {
        Destroy(awakePromoPanel);
        AdManager.instance.DestroyAwakePromotion();
    }

    public void TapStartBtn()
    {
        loadPanel.SetActive(true);
        AudioManager.instance.SoundSE("s_OK");

        // FirstOpen reads 0 when it has never been saved, so a fresh install goes to Opening.
        int firstOpen = PlayerPrefs.GetInt("FirstOpen");

        if (firstOpen == 1)
        {
            SceneManager.LoadScene("StageSelect");
        }
        else
        {
            SceneManager.LoadScene("Opening");
        }
    }
}
