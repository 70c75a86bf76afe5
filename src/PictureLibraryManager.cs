/*
 * Shows the picture gallery scene. On Start it picks a language index and CSV name from the system
 * language, loads the CSV, greys out pictures the player has not earned, and applies localized
 * header text, fonts and messages. The CSV rows are kept as string arrays and looked up by the ID
 * that a tapped thumbnail or hint key passes in. Tapping an earned thumbnail opens a dialog with
 * that row's text and sprite. Tapping a hint key opens a hint panel whose view button, when
 * online, asks AdManager for a rewarded video. Start must set languageNo and statusFileName before
 * LoadCSV and Localize read them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;
using UnityEngine.EventSystems;

public class PictureLibraryManager : MonoBehaviour
{
    public Text headerText;
    public string headerText_jp;
    public string headerText_en;
    public string headerText_cn;
    public string headerText_tw;
    public string headerText_ko;

    public GameObject dialogPanel;
    public Image pictureImage;
    public Text pictureStatusText;

    public Image[] thumbnails;
    public Sprite noGet;

    public GameObject hintPanel;
    public Text hintLogText;
    public GameObject viewHintBtn;
    public Image viewHintBtn_image;
    public Sprite[] viewHintSprite;
    public Text hintPanelFrameText;
    public string[] hintPanelFrame;

    public GameObject errorPanel;
    public Text errorText;
    string localizedCantCaution;
    string localizedCantLoad;
    public string[] cantCautionText;
    public string[] cantLoadText;

    public Font zhFont;
    public Font koFont;

    /// <summary>
    /// CSV lines split on ';'. Column 1 holds the text shown, and for pictures column 2 holds the
    /// sprite name under Resources/Picture.
    /// </summary>
    List<string[]> pictureDatabase = new List<string[]>();
    List<string[]> hintKeyDatabase = new List<string[]>();

    string statusFileName;
    TextAsset csvFile;
    /// <summary>
    /// Index 0 to 4 stands for Japanese, English, Simplified Chinese, Traditional Chinese and
    /// Korean. It indexes viewHintSprite, hintPanelFrame, cantCautionText and cantLoadText
    /// directly, so each of those needs at least five entries.
    /// </summary>
    int languageNo;

    void Start()
    {
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            languageNo = 0;
            statusFileName = "PictureDatabase_jp";
        }
        else if (Application.systemLanguage == SystemLanguage.English)
        {
            languageNo = 1;
            statusFileName = "PictureDatabase_en";
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            languageNo = 2;
            statusFileName = "PictureDatabase_cn";
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            languageNo = 3;
            statusFileName = "PictureDatabase_tw";
        }
        else if (Application.systemLanguage == SystemLanguage.Korean)
        {
            languageNo = 4;
            statusFileName = "PictureDatabase_ko";
        }
        else
        {
            languageNo = 1;
            statusFileName = "PictureDatabase_en";
        }

        LoadCSV();
        Localize();
    }

    void Localize()
    {
        if (languageNo == 0)
        {
            headerText.text = headerText_jp;
        }
        else if (languageNo == 1)
        {
            headerText.text = headerText_en;
        }
        else if (languageNo == 2)
        {
            headerText.text = headerText_cn;
            headerText.font = zhFont;
            hintPanelFrameText.font = zhFont;
            errorText.font = zhFont;
            pictureStatusText.font = zhFont;
            hintLogText.font = zhFont;
        }
        else if (languageNo == 3)
        {
            headerText.text = headerText_tw;
            headerText.font = zhFont;
            hintPanelFrameText.font = zhFont;
            errorText.font = zhFont;
            pictureStatusText.font = zhFont;
            hintLogText.font = zhFont;
        }
        else if (languageNo == 4)
        {
            headerText.text = headerText_ko;
            headerText.font = koFont;
            hintPanelFrameText.font = koFont;
            errorText.font = koFont;
            pictureStatusText.font = koFont;
            hintLogText.font = koFont;
        }

        viewHintBtn_image.sprite = viewHintSprite[languageNo];

        hintPanelFrameText.text = hintPanelFrame[languageNo];
        localizedCantCaution = cantCautionText[languageNo];
        localizedCantLoad = cantLoadText[languageNo];
    }

    void LoadCSV()
    {
        csvFile = Resources.Load("CSV/" + statusFileName) as TextAsset;
        StringReader reader = new StringReader(csvFile.text);
        for (int i = 0; i <= 32; i++)
        {
            string line = reader.ReadLine();
            string[] values = line.Split(';');
            pictureDatabase.Add(values);
        }
        for (int i = 33; i <= 48; i++)
        {
            string line = reader.ReadLine();
            string[] values = line.Split(';');
            hintKeyDatabase.Add(values);
        }
        RefreshThumbnail();
    }

    void RefreshThumbnail()
    {
        // Sized 33 so pictures can be indexed 1 to 32 directly; slot 0 and thumbnails[0] are left
        // untouched.
        int[] pictureStatus = new int[33];

        for (int i = 1; i <= 32; i++)
        {
            // A saved 0, also the default when the key is absent, means not yet earned. Stage
            // managers set PICTUREn to 1, for example PICTURE1 on clearing stage 1.
            pictureStatus[i] = PlayerPrefs.GetInt("PICTURE" + i, 0);

            if (pictureStatus[i] == 0)
            {
                // Disabling the EventTrigger stops TapThumbnail firing for a locked picture; the
                // placeholder sprite and the HintKey child are shown instead.
                thumbnails[i].GetComponent<EventTrigger>().enabled = false;
                thumbnails[i].sprite = noGet;

                GameObject hintKey = thumbnails[i].transform.Find("HintKey").gameObject;
                hintKey.SetActive(true);
            }
        }
    }

    public void TapReturnBtn()
    {
        SceneManager.LoadScene("StageSelect");
        AudioManager.instance.SoundSE("s_OK");
    }

    public void TapOkBtn()
    {
        dialogPanel.SetActive(false);
        AudioManager.instance.SoundSE("s_OK");
    }

    public void TapThumbnail(int pictureID)
    {
        dialogPanel.SetActive(true);
        string text = pictureDatabase[pictureID][1];
        string imageName = pictureDatabase[pictureID][2];
        OpenPicture(text, imageName);

        AudioManager.instance.SoundSE("s_get");
    }

    public void TapHintKey(int keyID)
    {
        hintPanel.SetActive(true);

        // ReturnReward hides this button, so each newly opened hint shows it again.
        if (viewHintBtn.activeSelf == false)
            viewHintBtn.SetActive(true);

        string text = hintKeyDatabase[keyID][1];
        hintLogText.text = text;

        AudioManager.instance.SoundSE("s_OK");
    }

    public void TapViewHintBtn()
    {
        // Without a network connection no rewarded video is requested and the localized caution
        // text is shown instead.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            errorPanel.SetActive(true);
            errorText.text = localizedCantCaution;
            return;
        }

        AdManager.instance.ShowRewardedVideo("picture");
    }

    public void ReturnReward()
    {
        viewHintBtn.SetActive(false);
    }

    public void TapCancelBtn()
    {
        hintPanel.SetActive(false);
        AudioManager.instance.SoundSE("s_OK");
    }

    public void OpenCantLoad()
    {
        errorPanel.SetActive(true);
        errorText.text = localizedCantLoad;
    }

    public void TapErrorPanelOK()
    {
        errorPanel.SetActive(false);
        AudioManager.instance.SoundSE("s_OK");
    }

    void OpenPicture(string statusText, string imageName)
    {
        pictureStatusText.text = statusText;
        // Resources.Load returns null for a name it cannot find, which leaves the Image without a
        // sprite.
        pictureImage.sprite = Resources.Load<Sprite>("Picture/" + imageName);
    }
}
