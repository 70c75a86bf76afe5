/*
 * Runs stage 1. Tapping the bucket starts a timed chain that ends in Clear. TapBucket1 swaps
 * sprites, and TapBucket1_2, one second later, starts otsu1's walk in FixedUpdate. When the walk
 * ends, ClearFlow shows boss4, and 1.5 seconds later FixedUpdate slides boss4 away and calls
 * Clear. Players who have never cleared the stage get a blinking pointer that blinks until a right
 * tap is seen, moves, and blinks again until the bucket is tapped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class Stage1Manager : MonoBehaviour
{
    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;

    public GameObject boss2;
    public GameObject boss3;
    public GameObject boss4;
    public GameObject bucket1;
    public GameObject bucket3;
    public GameObject otsu1;

    bool otsuAway;
    bool ditchStart;
    float otsuMoveValue;
    float bossMoveValue;

    public GameObject navi;
    bool navi1, navi2;

    int thisStageNo = 1;

    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;

        SendAnalytics("Start");

        // Tutorial hints are shown only before this stage has ever been cleared.
        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        {
            navi.SetActive(true);
            StartCoroutine(Navigation1());
        }
    }

    void Update()
    {
        // Polls for the right tap only until it has been seen; Navigation1 reads navi1 to stop
        // blinking.
        if (!navi1)
        {
            if (uiManager.CheckRightTap())
                navi1 = true;
        }
    }

    void FixedUpdate()
    {
        // 150 ticks of 10 units moves otsu1 1500 units. Resetting otsuAway in the else branch
        // starts ClearFlow only once.
        if (otsuAway && otsuMoveValue < 150f)
        {
            otsu1.SetActive(true);
            otsu1.transform.localPosition += new Vector3(10f, 0f, 0f);
            otsuMoveValue++;
        }
        else if (otsuAway && otsuMoveValue >= 150f)
        {
            StartCoroutine(ClearFlow());
            otsuAway = false;
        }

        // boss4 slides left 13 units per tick for 50 ticks, 650 units, before Clear runs.
        if (ditchStart && bossMoveValue < 50f)
        {
            boss4.transform.localPosition += new Vector3(-13f, 0f, 0f);
            bossMoveValue++;
        }
        else if (ditchStart && bossMoveValue >= 50f)
        {
            ditchStart = false;
            Clear();
        }
    }

    IEnumerator Navigation1()
    {
        // Each cycle is 0.5 s on and 0.1 s off; the null check ends the loop if navi has been
        // destroyed.
        while (navi1 == false && navi != null)
        {
            navi.SetActive(true);
            yield return new WaitForSeconds(.5f);
            navi.SetActive(false);
            yield return new WaitForSeconds(.1f);
        }

        // Moves the pointer to the second target before blinking it again.
        navi.transform.localPosition = new Vector2(302, 103f);
        StartCoroutine(Navigation2());
    }

    IEnumerator Navigation2()
    {
        while (navi2 == false)
        {
            navi.SetActive(true);
            yield return new WaitForSeconds(.5f);
            navi.SetActive(false);
            yield return new WaitForSeconds(.1f);
        }

        Destroy(navi);
    }

    void Clear()
    {
        uiManager.StageClear("cl,go/cl1");
        AudioManager.instance.SoundSE("CL_a");
        // Clearing stage 1 unlocks gallery picture 1.
        PlayerPrefs.SetInt("PICTURE1", 1);
        PlayerPrefs.SetInt("PIC_NEW", 1);

        SendAnalytics("CL");

        // Raising CLEAR to 1 also makes Start skip the tutorial on later visits.
        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }

    IEnumerator ClearFlow()
    {
        bucket3.SetActive(false);
        boss4.SetActive(true);
        AudioManager.instance.SoundSE("boss4");

        yield return new WaitForSeconds(1.5f);
        ditchStart = true;
        AudioManager.instance.SoundSE("bossAway");
    }

    public void TapBucket1()
    {
        // Tapping the bucket completes the second tutorial step, which ends Navigation2 and
        // destroys the pointer.
        if (!navi2)
        {
            navi2 = true;
        }

        blockPanel.SetActive(true);
        uiManager.BtnsFalse();

        bucket1.SetActive(false);
        boss2.SetActive(false);
        boss3.SetActive(true);
        AudioManager.instance.SoundSE("set");

        // Invoke looks the method up by name, so renaming TapBucket1_2 breaks this chain without a
        // compile error.
        Invoke("TapBucket1_2", 1);
    }

    void TapBucket1_2()
    {
        boss3.SetActive(false);
        bucket3.SetActive(true);
        AudioManager.instance.SoundSE("set");

        otsuAway = true;
    }

    void SendAnalytics(string action)
    {
        // カスタムイベント送信
        string eventName = "ST1-8";
        Dictionary<string, object> eventParams = new Dictionary<string, object>();
        eventParams.Add("Stage1", action);
        AnalyticsEvent.Custom(eventName, eventParams);
    }
}
