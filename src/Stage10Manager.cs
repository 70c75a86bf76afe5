/*
 * Runs stage 10's puzzle. Tap handlers and a dragged bear item change which character objects are
 * active, and FixedUpdate plays the resulting walk animations through to a clear or one of two
 * game-over endings. Three flags set by the handlers move otsu1 or police1 a fixed distance per
 * physics tick, then trigger Clear, OutFlow or OutFlow2. usedBear, set by BearToBoss when the bear
 * is dropped on the boss, decides which branch TapEventPoint takes and blocks TapToilet4. Each
 * ending records results in PlayerPrefs and sends an analytics event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class Stage10Manager : MonoBehaviour
{
    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;

    public GameObject boss2;
    public GameObject boss13;
    public GameObject boss14;
    public GameObject boss15;
    public GameObject boss29;
    public GameObject otsu1;
    public GameObject otsu2;
    public GameObject police1;
    public GameObject boy1;
    public GameObject boy2;
    public GameObject mam1;
    public GameObject mam2;
    public GameObject toilet4;
    public GameObject bear1;
    public GameObject bear2;

    /// <summary>
    /// otsuAway and otsuStop share otsuMoveValue; TapEventPoint sets only one of them per call.
    /// </summary>
    bool otsuAway, otsuStop, policeStop;
    bool usedBear;
    float otsuMoveValue;
    float policeMoveValue;

    int thisStageNo = 10;

    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;

        SendAnalytics("Start");
    }

    void FixedUpdate()
    {
        // 150 ticks of 10 units moves otsu1 1500 units to the right. Clearing otsuAway in the else
        // branch makes Clear run once.
        if (otsuAway && otsuMoveValue < 150f)
        {
            otsu1.SetActive(true);
            otsu1.transform.localPosition += new Vector3(10f, 0f, 0f);
            otsuMoveValue++;
        }
        else if (otsuAway && otsuMoveValue >= 150f)
        {
            otsuAway = false;
            Clear();
        }

        // This shorter walk of 70 ticks, 700 units, ends in the OutFlow game over instead.
        if (otsuStop && otsuMoveValue < 70f)
        {
            otsu1.SetActive(true);
            otsu1.transform.localPosition += new Vector3(10f, 0f, 0f);
            otsuMoveValue++;
        }
        else if (otsuStop && otsuMoveValue >= 70f)
        {
            otsuStop = false;
            StartCoroutine(OutFlow());
        }

        // police1 moves 15 units a tick for 42 ticks, 630 units, and OutFlow2 runs half a second
        // later.
        if (policeStop && policeMoveValue < 42f)
        {
            police1.SetActive(true);
            police1.transform.localPosition += new Vector3(15f, 0f, 0f);
            policeMoveValue++;
        }
        else if (policeStop && policeMoveValue >= 42f)
        {
            policeStop = false;
            Invoke("OutFlow2", 0.5f);
        }
    }

    void Clear()
    {
        uiManager.StageClear("cl,go/cl5");
        AudioManager.instance.SoundSE("CL_d");
        // PICTURE14 is one of the keys PictureLibraryManager reads to unlock a gallery thumbnail.
        PlayerPrefs.SetInt("PICTURE14", 1);
        PlayerPrefs.SetInt("PIC_NEW", 1);

        SendAnalytics("CL");

        // CLEAR holds the highest stage cleared and is only ever raised, so replaying an earlier
        // stage does not lower it. StageSelectManager reads it to unlock buttons.
        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }

    IEnumerator OutFlow()
    {
        yield return new WaitForSeconds(.5f);
        otsu1.SetActive(false);
        otsu2.SetActive(true);
        AudioManager.instance.SoundSE("question");
        yield return new WaitForSeconds(.5f);

        uiManager.StageOut("cl,go/go1");
        AudioManager.instance.SoundSE("GO_a");

        SendAnalytics("GO");
    }

    void OutFlow2()
    {
        uiManager.StageOut("cl,go/go2");
        AudioManager.instance.SoundSE("GO_b");
        // This game-over ending also unlocks a gallery picture, PICTURE13.
        PlayerPrefs.SetInt("PICTURE13", 1);
        PlayerPrefs.SetInt("PIC_NEW", 1);

        SendAnalytics("GO");
    }

    public void TapBear1()
    {
        Destroy(bear1);
        uiManager.OpenDialog("Item/m45_bear1_pop");
        uiManager.NumberCheck(1);
        PlayerPrefs.SetInt("ITEM10", 1);
        PlayerPrefs.SetInt("ITEM_NEW", 1);
    }

    public void TapToilet4()
    {
        // Once the bear has been used this tap does nothing, leaving TapEventPoint as the only
        // route.
        if (!usedBear)
        {
            blockPanel.SetActive(true);
            uiManager.BtnsFalse();

            boss2.SetActive(false);
            boss13.SetActive(true);

            StartCoroutine(TapToilet4_2());
        }
    }

    IEnumerator TapToilet4_2()
    {
        yield return new WaitForSeconds(.5f);
        toilet4.SetActive(false);
        AudioManager.instance.SoundSE("doorOpen");

        yield return new WaitForSeconds(.5f);
        boss13.SetActive(false);
        boss14.SetActive(true);

        // Starts the police walk in FixedUpdate, which ends in OutFlow2.
        policeStop = true;
        AudioManager.instance.SoundSE("policeStop");
        AudioManager.instance.SoundSE("ex");
    }

    public void TapEventPoint()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();

        // With the bear given to the boss, the scene swaps to boy2, mam2 and bear2 and otsu walks
        // away to Clear. Otherwise boss15 appears and otsu's shorter walk ends in OutFlow.
        if (usedBear)
        {
            boy1.SetActive(false);
            mam1.SetActive(false);
            boss29.SetActive(false);

            boy2.SetActive(true);
            mam2.SetActive(true);
            bear2.SetActive(true);

            otsuAway = true;
            AudioManager.instance.SoundSE("camera");
        }
        else
        {
            boss2.SetActive(false);
            boss15.SetActive(true);

            otsuStop = true;
        }

        AudioManager.instance.SoundSE("set");
    }

    public void BearToBoss()
    {
        boss2.SetActive(false);
        boss29.SetActive(true);

        // Read by TapToilet4 and TapEventPoint; nothing here resets it, so it stays set for the
        // rest of the scene.
        usedBear = true;

        AudioManager.instance.SoundSE("clothe");
    }

    void SendAnalytics(string action)
    {
        // カスタムイベント送信
        string eventName = "ST9-16";
        Dictionary<string, object> eventParams = new Dictionary<string, object>();
        // The stage is the parameter key and the action (Start, CL or GO) its value, sent under
        // the event name above.
        eventParams.Add("Stage10", action);
        AnalyticsEvent.Custom(eventName, eventParams);
    }
}
