/*
 * Runs the in-stage interface: a background that scrolls between two views, the item dialog, the
 * menu, hint and result panels, and ad calls through AdManager. Awake shows a loading cover
 * (except in Stage24), and Start removes it one second later. Start also picks a language index
 * and the localized sprite names, which the panels load from the Resources "Localize" folder when
 * they open. The arrow taps only set flags, and FixedUpdate performs the slide. An item pickup
 * needs NumberCheck before the OK tap. StageClear and StageOut show the result panels, and
 * OpenBtns reveals their buttons after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class UIManager : MonoBehaviour
{
    GameObject background;
    public GameObject dialogPanel;
    public GameObject clearPanel;
    public Image clearImage;
    public GameObject outPanel;
    public Image outImage;
    public GameObject retryBtn2;
    public GameObject retryBtn3;
    public GameObject otherStageBtn2;
    public GameObject hintBtn_inResult;
    public GameObject loadPanel;
    public GameObject safeAreaPanel;

    [SerializeField]
    private ItemlistManager itemlistManager;
    [SerializeField]
    private StageNoManager stageNoManager;

    public GameObject rightBtn;
    public GameObject leftBtn;
    public GameObject blockPanel;
    public GameObject menuPanel;
    public GameObject hintPanel;

    public GameObject sceneLoadPanel;

    public Image menuBtn_Img;
    public Image hintBtn_Img;
    public Image retryBtn1_Img;
    public Image retryBtn2_Img;
    public Image retryBtn3_Img;
    public Image otherStageBtn1_Img;
    public Image otherStageBtn2_Img;
    public Image hintBtnResult_Img;
    public Image stageClear_Img;
    public Image stageOut_Img;

    string menuBtnSprite;
    string hintBtnSprite;
    string retryBtnSprite;
    string otherStageBtnSprite;
    string hintBtnResultSprite;
    string stageClearSprite;
    string stageOutSprite;

    /// <summary>
    /// Set by the tap handlers and cleared by FixedUpdate when a slide ends; CheckRightTap lets
    /// other scripts read RightBtnTapped.
    /// </summary>
    bool RightBtnTapped = false;
    bool LeftBtnTapped = false;

    /// <summary>
    /// One step counter is shared by both slide directions and reset to 0 when a slide completes.
    /// </summary>
    float moveValue = 0;
    /// <summary>
    /// view1 is the starting view, where only the right arrow is shown; view2 is the view after
    /// sliding right, where only the left arrow is shown.
    /// </summary>
    const int view1 = 1, view2 = 2;

    /// <summary>
    /// Holds the number stored by NumberCheck, which TapOKbtn later hands to ItemlistManager.
    /// </summary>
    int itemNo;

    int languageNo;

    string stageName;

    public Image itemImage;
    public Text dialogText;
    string inDialogText;

    private void Awake()
    {

        stageName = SceneManager.GetActiveScene().name;

        // Stage24 skips the cover and the start sound; LoadFinish still deactivates the panel one
        // second later.
        if (stageName != "Stage24")
        {
            sceneLoadPanel.SetActive(true);
            AudioManager.instance.SoundSE("s_stageStart");
        }
        
    }

    void Start()
    {
        // Found by name, so the scene must contain an active object named "Background" for
        // FixedUpdate to move.
        background = GameObject.Find("Background");   //背景画像を探し、取得する

        safeAreaPanel.SetActive(true);   //Safe Area表示

        BtnManager(view1);   //表示状態を初期状態で更新する

        // The cover stays up for one second no matter how long loading takes.
        Invoke("LoadFinish", 1.0f);

        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            languageNo = 0;
        } else if (Application.systemLanguage == SystemLanguage.English)
        {
            languageNo = 1;
        } else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            languageNo = 2;
        } else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            languageNo = 3;
        } else if (Application.systemLanguage == SystemLanguage.Korean)
        { 
            languageNo = 4;
        } else
        {
            // Unsupported languages fall back to English, so languageNo always stays within 0 to
            // 4.
            languageNo = 1;
        }

        inStageLocalize();

    }

    void LoadFinish()
    {
        sceneLoadPanel.SetActive(false);
    }

    /// <summary>
    /// Only the menu and hint button sprites are applied here; the other names are used later by
    /// the panels. Traditional Chinese reuses the simplified Chinese hint sprites.
    /// </summary>
    void inStageLocalize()
    {
        if (languageNo == 0)
        {
            menuBtnSprite = "menuBtn_jp";
            hintBtnSprite = "hintBtn_jp";
            retryBtnSprite = "retryBtn_jp";
            otherStageBtnSprite = "otherStageBtn_jp";
            hintBtnResultSprite = "hintBtn_inResult_jp";
            stageClearSprite = "stageClear_jp";
            stageOutSprite = "stageOut_jp";
        }
        else if (languageNo == 1)
        {
            menuBtnSprite = "menuBtn_en";
            hintBtnSprite = "hintBtn_en";
            retryBtnSprite = "retryBtn_en";
            otherStageBtnSprite = "otherStageBtn_en";
            hintBtnResultSprite = "hintBtn_inResult_en";
            stageClearSprite = "stageClear_en";
            stageOutSprite = "stageOut_en";
        }
        else if (languageNo == 2)
        {
            menuBtnSprite = "menuBtn_cn";
            hintBtnSprite = "hintBtn_cn";
            retryBtnSprite = "retryBtn_cn";
            otherStageBtnSprite = "otherStageBtn_cn";
            hintBtnResultSprite = "hintBtn_inResult_cn";
            stageClearSprite = "stageClear_cn";
            stageOutSprite = "stageOut_cn";
        }
        else if (languageNo == 3)
        {
            menuBtnSprite = "menuBtn_tw";
            hintBtnSprite = "hintBtn_cn";
            retryBtnSprite = "retryBtn_tw";
            otherStageBtnSprite = "otherStageBtn_tw";
            hintBtnResultSprite = "hintBtn_inResult_cn";
            stageClearSprite = "stageClear_tw";
            stageOutSprite = "stageOut_tw";
        }
        else if (languageNo == 4)
        {
            menuBtnSprite = "menuBtn_ko";
            hintBtnSprite = "hintBtn_ko";
            retryBtnSprite = "retryBtn_ko";
            otherStageBtnSprite = "otherStageBtn_ko";
            hintBtnResultSprite = "hintBtn_inResult_ko";
            stageClearSprite = "stageClear_ko";
            stageOutSprite = "stageOut_ko";
        }

        menuBtn_Img.sprite = Resources.Load<Sprite>("Localize/" + menuBtnSprite);
        hintBtn_Img.sprite = Resources.Load<Sprite>("Localize/" + hintBtnSprite);
    }

    void FixedUpdate()
    {
        // Each step moves the background 72 units, so ten steps move it 720. A right tap slides it
        // left by that much to show view2, and a left tap slides it back.
        if (RightBtnTapped && moveValue < 10f)
        {
            background.transform.localPosition += new Vector3(-72f, 0, 0);
            moveValue++;
            // The block panel stops input for the whole slide, and the arrows switch on the first
            // step, before the slide finishes.
            blockPanel.SetActive(true);
            BtnManager(view2);
        }
        
        if (LeftBtnTapped && moveValue < 10f)
        {
            background.transform.localPosition += new Vector3(72f, 0, 0);
            moveValue++;
            blockPanel.SetActive(true);
            BtnManager(view1);
        }
        
        // After the tenth step the slide ends: input is unblocked and both flags and the counter
        // reset, so the next tap starts a fresh ten-step move.
        if(moveValue >= 10f)
        {
            blockPanel.SetActive(false);
            RightBtnTapped = false;
            LeftBtnTapped = false;
            moveValue = 0;
        }
    }

    /// <summary>
    /// A view other than view1 or view2 leaves both arrows as they are.
    /// </summary>
    void BtnManager(int view)
    {
        switch(view)
        {
            case view1:
                rightBtn.SetActive(true);
                leftBtn.SetActive(false);
                break;

            case view2:
                rightBtn.SetActive(false);
                leftBtn.SetActive(true);
                break;
        }
    }

    //右のボタンを押した
    public void TapRightBtn()
    {
        RightBtnTapped = true;
    }

    //左のボタンを押した
    public void TapLeftBtn()
    {
        LeftBtnTapped = true;
    }

    public bool CheckRightTap()
    {
        return RightBtnTapped;
    }

    public void TapMenuBtn()
    {

        menuPanel.SetActive(true);
        retryBtn1_Img.sprite = Resources.Load<Sprite>("Localize/" + retryBtnSprite);
        otherStageBtn1_Img.sprite = Resources.Load<Sprite>("Localize/" + otherStageBtnSprite);
        AudioManager.instance.SoundSE("s_OK");
            
    }

    public void TapHintBtn()
    {
        hintPanel.SetActive(true);
        AudioManager.instance.SoundSE("s_OK");

        AnalyticsEvent.Custom("inGameAction", new Dictionary<string, object>
        {
            { "HintBtnTap", "inStage" }
        });

    }

    public void TapHintBtn_inResult()
    {
        hintPanel.SetActive(true);
        AudioManager.instance.SoundSE("s_OK");

        AnalyticsEvent.Custom("inGameAction", new Dictionary<string, object>
        {
            { "HintBtnTap", "inResult" }
        });

    }

    /// <summary>
    /// Hides both arrows, and they stay hidden until BtnManager runs again.
    /// </summary>
    public void BtnsFalse()
    {
        rightBtn.SetActive(false);
        leftBtn.SetActive(false);
    }


    public void OpenDialog(string itemName)
    {

        // The Chinese and Korean fonts come from StageNoManager; Japanese and English keep the
        // dialog's own font.
        if (languageNo == 0)
        {
            inDialogText = "アイテムを入手！";
        } else if (languageNo == 1)
        {
            inDialogText = "Got an item!";
        } else if (languageNo == 2)
        {
            inDialogText = "道具入手！";
            dialogText.font = stageNoManager.zhFont;
        }
        else if (languageNo == 3)
        {
            inDialogText = "獲得物品！";
            dialogText.font = stageNoManager.zhFont;
        }
        else if (languageNo == 4)
        {
            inDialogText = "아이템을 입수!";
            dialogText.font = stageNoManager.koFont;
        }

        dialogPanel.SetActive(true);
        // itemName is used as the full Resources path, with no "Localize/" prefix.
        itemImage.sprite = Resources.Load<Sprite>(itemName);
        dialogText.text = inDialogText;
        AudioManager.instance.SoundSE("s_get");
    }

    /// <summary>
    /// Must be called before the dialog's OK tap, because TapOKbtn passes itemNo to
    /// ItemlistManager.DisplayItem.
    /// </summary>
    public void NumberCheck(int getItemNo)
    {
        itemNo = getItemNo;
    }

    public void TapOKbtn()
    {
        dialogPanel.SetActive(false);
        itemlistManager.DisplayItem(itemNo);
        AudioManager.instance.SoundSE("s_OK");
    }

    /// <summary>
    /// Replaces the banner ad with the rectangle ad, and counts this clear toward the interstitial
    /// threshold checked in OpenBtns.
    /// </summary>
    public void StageClear(string resultNo)
    {
        AdManager.instance.ShowBanner(false);
        AdManager.instance.ShowRectangle(true);
        stageClear_Img.sprite = Resources.Load<Sprite>("Localize/" + stageClearSprite);
        blockPanel.SetActive(false);
        clearPanel.SetActive(true);
        clearImage.sprite = Resources.Load<Sprite>(resultNo);
        // Only clears raise this count; StageOut leaves it alone.
        AdManager.interstitialCount++;
        StartCoroutine(OpenBtns("CL"));
    }

    public void StageOut(string resultNo)
    {
        AdManager.instance.ShowBanner(false);
        AdManager.instance.ShowRectangle(true);
        stageOut_Img.sprite = Resources.Load<Sprite>("Localize/" + stageOutSprite);
        blockPanel.SetActive(false);
        outPanel.SetActive(true);
        outImage.sprite = Resources.Load<Sprite>(resultNo);
        StartCoroutine(OpenBtns("GO"));
    }

    /// <summary>
    /// A clear shows its buttons after 0.5 + 1.0 = 1.5 s when the interstitial is shown, and after
    /// 1.0 s otherwise. A failed stage always waits 0.5 + 0.5 = 1.0 s.
    /// </summary>
    IEnumerator OpenBtns(string resultName)
    {
        yield return new WaitForSeconds(0.5f);

        if (resultName == "CL")
        {
            if (AdManager.interstitialCount >= 3)
            {
                AdManager.instance.ShowInterstitial();
                yield return new WaitForSeconds(1.0f);
            } else {
                yield return new WaitForSeconds(0.5f);
            }
            retryBtn2.SetActive(true);
            otherStageBtn2.SetActive(true);
            retryBtn2_Img.sprite = Resources.Load<Sprite>("Localize/" + retryBtnSprite);
            otherStageBtn2_Img.sprite = Resources.Load<Sprite>("Localize/" + otherStageBtnSprite);
        } else if (resultName == "GO")
        {
            yield return new WaitForSeconds(0.5f);
            retryBtn3.SetActive(true);
            hintBtn_inResult.SetActive(true);
            retryBtn3_Img.sprite = Resources.Load<Sprite>("Localize/" + retryBtnSprite);
            hintBtnResult_Img.sprite = Resources.Load<Sprite>("Localize/" + hintBtnResultSprite);
        }
    }

    public void TapCancelBtn()
    {
        menuPanel.SetActive(false);
        AudioManager.instance.SoundSE("s_OK");
    }

    /// <summary>
    /// Reloads the current scene. The banner keeps its current state in Stage24 and is turned on in
    /// other stages, and the rectangle is always hidden.
    /// </summary>
    public void TapRetryBtn()
    {
        //bannerの制御
        if (stageName == "Stage24")
        {
            /*そのまま*/
        }
        else
        {
            AdManager.instance.ShowBanner(true);
        }

        //rectangleは消す
        AdManager.instance.ShowRectangle(false);

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        AudioManager.instance.SoundSE("s_OK");
        
    }

    public void TapOtherStageBtn()
    {

        //rectangleは消す
        AdManager.instance.ShowRectangle(false);

        //bannerの制御
        AdManager.instance.ShowBanner(true);

        AudioManager.instance.SoundSE("s_OK");
        // The scene switch happens at the end of the frame, so the code below still runs. In
        // Stage24, and only when sound is not paused, it switches back to the "normal" music.
        SceneManager.LoadScene("StageSelect");

        if (stageName == "Stage24")
        {
            if (AudioManager.pause == false)
            AudioManager.instance.ChangeBGM("normal");
        }

    }


}
