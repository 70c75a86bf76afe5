/*
 * Runs the footer navigation bar of a menu screen. Start maps the system language to an index (0
 * Japanese, 1 English, 2 simplified Chinese, 3 traditional Chinese, 4 Korean, anything else 1),
 * uses it to pick the four button labels from the per-language arrays, and swaps in the Chinese or
 * Korean font. The tap handlers open panels or load the album and item scenes, play a confirmation
 * sound through AudioManager and log a custom analytics event. The sound toggle flips the static
 * AudioManager.pause flag, which Start also reads to choose the icon. The "new" badges are stored
 * in PlayerPrefs and cleared when the matching library is opened.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class FooterAreaManager : MonoBehaviour
{
    public Text albumText;
    public Text itemsText;
    public Text appsText;
    public Text settingsText;

    /// <summary>
    /// Each array is indexed by languageNo, so it needs at least five entries in the order
    /// Japanese, English, simplified Chinese, traditional Chinese, Korean.
    /// </summary>
    public string[] albumTextText;
    public string[] itemsTextText;
    public string[] appsTextText;
    public string[] settingsTextText;

    public GameObject appsPanel;
    public Text bossSerif;

    /// <summary>
    /// The five multiline texts are shown in bossSerif by TapAppsBtn, with one field per language
    /// index.
    /// </summary>
    [Multiline]
    public string jpText;
    [Multiline]
    public string enText;
    [Multiline]
    public string cnText;
    [Multiline]
    public string twText;
    [Multiline]
    public string koText;

    public GameObject settingPanel;
    public Image soundBtn;
    public Sprite soundOn;
    public Sprite soundOff;

    public GameObject loadPanel;

    public GameObject picNew;
    public GameObject itemNew;

    public GameObject policyPanel;
    public Text policyHeaderText;
    /// <summary>
    /// Only indices 0 and 1 are read here and in policyFile: 0 for Japanese and 1 for every other
    /// language.
    /// </summary>
    public string[] policyHeaderTextText;
    public Text policyText;
    public TextAsset[] policyFile;
    /// <summary>
    /// Assigned only by TapSettingBtn and read by TapInfoBtn, so it stays null until the settings
    /// button has been tapped.
    /// </summary>
    TextAsset policyTextFile;

    /// <summary>
    /// Set once in Start and never changed afterwards, so the language is fixed for the life of
    /// this screen.
    /// </summary>
    int languageNo;

    public Font zhFont;

    public Font koFont;

    // Start is called before the first frame update
    void Start()
        
    {

        //言語を取得
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            languageNo = 0;
        }
        else if (Application.systemLanguage == SystemLanguage.English)
        {
            languageNo = 1;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            languageNo = 2;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            languageNo = 3;
        }
        else if (Application.systemLanguage == SystemLanguage.Korean)
        {
            languageNo = 4;
        }
        else
        {
            // Any unsupported system language falls back to English, so languageNo always stays
            // within 0 to 4.
            languageNo = 1;
        }


        //サウンドアイコンに変更を反映する
        if (AudioManager.pause == false)
        {
            soundBtn.sprite = soundOn;
        }
        else if (AudioManager.pause == true)
        {
            soundBtn.sprite = soundOff;
        }

        //NEW表示をPlayerPrefsから取得する
        if (PlayerPrefs.GetInt("PIC_NEW") == 1)
        {
            picNew.SetActive(true);
        }

        if (PlayerPrefs.GetInt("ITEM_NEW") == 1)
        {
            itemNew.SetActive(true);
        }

        albumText.text = albumTextText[languageNo];
        itemsText.text = itemsTextText[languageNo];
        appsText.text = appsTextText[languageNo];
        settingsText.text = settingsTextText[languageNo];


        // Only Chinese and Korean replace the font; Japanese and English keep the fonts set on the
        // Text components.
        if (languageNo == 2 || languageNo == 3)
        {
            albumText.font = zhFont;
            itemsText.font = zhFont;
            appsText.font = zhFont;
            settingsText.font = zhFont;
        } else if (languageNo == 4)
        {
            albumText.font = koFont;
            itemsText.font = koFont;
            appsText.font = koFont;
            settingsText.font = koFont;
        }


    }

    public void TapPictureLibraryBtn()
    {
        // LoadScene only switches scenes at the end of the frame, so the sound, badge reset and
        // analytics call below still run in this scene.
        loadPanel.SetActive(true);
        SceneManager.LoadScene("PictureLibrary");
        AudioManager.instance.SoundSE("s_OK");
        //NEWを消す
        if (picNew == enabled)
        {
            // Storing 0 keeps the badge hidden on later visits until PIC_NEW is set to 1 again.
            PlayerPrefs.SetInt("PIC_NEW", 0);
            picNew.SetActive(false);            
        }

        // Every footer event uses the same event name and differs only in the "Footer" value, here
        // "Album".
        AnalyticsEvent.Custom("scelectAction", new Dictionary<string, object>
        {
            { "Footer", "Album" }
        });

    }

    public void TapItemLibraryBtn()
    {
        loadPanel.SetActive(true);
        SceneManager.LoadScene("ItemLibrary");
        AudioManager.instance.SoundSE("s_OK");
        //NEWを消す
        if (itemNew == enabled)
        {
            PlayerPrefs.SetInt("ITEM_NEW", 0);
            itemNew.SetActive(false);
        }

        AnalyticsEvent.Custom("scelectAction", new Dictionary<string, object>
        {
            { "Footer", "Item" }
        });

    }

    public void TapAppsBtn()
    {

        // Only Chinese and Korean change the font and fix the size at 50; Japanese and English
        // keep the size set on bossSerif.
        if (languageNo == 0)
        {
            bossSerif.text = jpText;
        } else if (languageNo == 1)
        {
            bossSerif.text = enText;
        } else if (languageNo == 2)
        {
            bossSerif.text = cnText;
            bossSerif.font = zhFont;
            bossSerif.fontSize = 50;
        }
        else if (languageNo == 3)
        {
            bossSerif.text = twText;
            bossSerif.font = zhFont;
            bossSerif.fontSize = 50;
        } else if (languageNo == 4)
        {
            bossSerif.text = koText;
            bossSerif.font = koFont;
            bossSerif.fontSize = 50;
        }

        
        appsPanel.SetActive(true);
        AudioManager.instance.SoundSE("s_OK");

        AnalyticsEvent.Custom("scelectAction", new Dictionary<string, object>
        {
            { "Footer", "Apps" }
        });

    }

    /// <summary>
    /// Opens an external page in the system browser; unlike most tap handlers, it plays no sound
    /// and logs no event.
    /// </summary>
    public void TapWebsiteBtn()
    {
        Application.OpenURL("https://zennelio.co.jp/");
    }

    public void TapFollowBtn()
    {
        Application.OpenURL("https://twitter.com/BrideRel?lang=ja");

        AnalyticsEvent.Custom("scelectAction", new Dictionary<string, object>
        {
            { "Footer", "FollowMe" }
        });
    }

    public void TapReviewBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.ZenneLio.skipwork");
    }

    /// <summary>
    /// GameObject.Find finds only an active object with this name. The method hides that object's
    /// parent, so the cancel button must sit directly inside the panel that should close.
    /// </summary>
    public void TapFooterCancelBtn()
    {
        GameObject fcBtn = GameObject.Find("FooterCancelBtn");
        GameObject fcBtnParent = fcBtn.transform.parent.gameObject;
        fcBtnParent.SetActive(false);
        AudioManager.instance.SoundSE("s_OK");
    }

    public void TapSettingBtn()
    {
        // Japanese gets policy entry 0. Every other language shares entry 1, and the policy text
        // is also set to font size 65.
        if(languageNo == 0)
        {
            policyHeaderText.text = policyHeaderTextText[0];
            policyTextFile = policyFile[0];
        } else
        {
            policyHeaderText.text = policyHeaderTextText[1];
            policyTextFile = policyFile[1];
            policyText.fontSize = 65;
        }
        settingPanel.SetActive(true);
        AudioManager.instance.SoundSE("s_OK");

        AnalyticsEvent.Custom("scelectAction", new Dictionary<string, object>
        {
            { "Footer", "Setting" }
        });

    }

    /// <summary>
    /// Pausing stops the shared audio source. Unpausing restarts it and asks AudioManager for the
    /// "normal" background music, then swaps the icon.
    /// </summary>
    public void TapSoundBtn()
    {
        if(AudioManager.pause == false)
        {
            AudioManager.pause = true;
            AudioManager.audioSource.Stop();
            soundBtn.sprite = soundOff;
        }
        else if(AudioManager.pause == true)
        {
            AudioManager.pause = false;
            AudioManager.audioSource.Play();
            AudioManager.instance.ChangeBGM("normal");
            soundBtn.sprite = soundOn;
        }
    }

    public void TapInfoBtn()
    {

        // Reads the asset chosen by TapSettingBtn each time the panel opens, so that handler must
        // have run first.
        policyText.text = policyTextFile.text;

        policyPanel.SetActive(true);
    }

    /// <summary>
    /// Closes the policy panel and the settings panel under it together, which returns straight to
    /// the footer.
    /// </summary>
    public void TapPolicyOkBtn()
    {
        policyPanel.SetActive(false);
        settingPanel.SetActive(false);
    }
}
