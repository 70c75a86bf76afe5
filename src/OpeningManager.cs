/*
 * Plays the opening cutscene by switching which character sprites are active and sliding some of
 * them across the screen. FixedUpdate drives three movements, each gated by a flag and counted in
 * physics steps. Awake starts the first walk; when it finishes it starts Anime1, which chains into
 * Anime2, and the end of Anime2 sets the flags for the final run and the boss leaving. The return
 * button is visible at once when "FirstOpen" is already 1; otherwise it appears when the boss has
 * left. TapReturnBtn sends first-time players to Stage1 and everyone else to StageSelect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpeningManager : MonoBehaviour
{
    public GameObject boss54;
    public GameObject boss55;
    public GameObject boss56;
    public GameObject boss57;
    public GameObject otsu9;
    public GameObject otsu10;
    public GameObject otsu11;
    public GameObject otsu12;
    public GameObject bag;
    public GameObject imagine1;
    public GameObject imagine2;
    public GameObject imagine3;
    public GameObject question;
    public GameObject sweat1;
    public GameObject sweat2;
    public GameObject returnBtn;

    int firstOpen;
    bool otsuWalk;
    bool otsuRun;
    bool bossAway;
    float otsuWalkValue;
    float otsuRunValue;
    float bossAwayValue;

    private void Awake()
    {
        // A missing key reads as 0, which marks the first launch.
        firstOpen = PlayerPrefs.GetInt("FirstOpen");

        if (firstOpen == 1)
        {
            returnBtn.SetActive(true);
        } else
        {
            returnBtn.SetActive(false);
        }

        // The walk starts on the first FixedUpdate, with otsuWalkValue starting at 0.
        otsuWalk = true;
    }

    void FixedUpdate()
    {
        // Movement is counted in fixed steps, not time: 100 steps of -5 move otsu9 500 units left,
        // which takes about 2 seconds at Unity's default 0.02 s fixed timestep.
        if (otsuWalk && otsuWalkValue < 100f)
        {
            otsu9.transform.localPosition += new Vector3(-5f, 0, 0);
            otsuWalkValue++;
        } else if (otsuWalk && otsuWalkValue >= 100f)
        {
            // The flag is cleared before the coroutine starts, so the else branch cannot start
            // Anime1 again on the next step.
            otsuWalk = false;
            StartCoroutine(Anime1());
        }

        // The run and the boss exit each take 50 steps of -20, which moves the sprite 1000 units
        // left.
        if (otsuRun && otsuRunValue < 50f)
        {
            otsu12.transform.localPosition += new Vector3(-20f, 0, 0);
            otsuRunValue++;
        } else if (otsuRun && otsuRunValue >= 50f)
        {
            otsuRun = false;
        }

        if (bossAway && bossAwayValue < 50f)
        {
            boss57.transform.localPosition += new Vector3(-20f, 0, 0);
            bossAwayValue++;
        } else if (bossAway && bossAwayValue >= 50f)
        {
            bossAway = false;
            // The button is shown here, with a sound, only when Awake left it hidden because this
            // was the first viewing.
            if (returnBtn.activeSelf == false)
            {
                returnBtn.SetActive(true);
                AudioManager.instance.SoundSE("s_OK");
            }
        }
    }

    /// <summary>
    /// Anime1 waits 0.5 + 1.0 + 0.5 + 0.5 + 0.5 = 3.0 s, then three 0.6 s sweat cycles, which is
    /// 4.8 s in all before Anime2 starts.
    /// </summary>
    IEnumerator Anime1()
    {
        yield return new WaitForSeconds(0.5f);
        otsu9.SetActive(false);
        otsu10.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        question.SetActive(true);
        AudioManager.instance.SoundSE("question");
        yield return new WaitForSeconds(0.5f);
        imagine1.SetActive(true);
        AudioManager.instance.SoundSE("imagine");
        yield return new WaitForSeconds(0.5f);
        imagine2.SetActive(true);
        AudioManager.instance.SoundSE("imagine");
        yield return new WaitForSeconds(0.5f);
        imagine3.SetActive(true);
        AudioManager.instance.SoundSE("imagine");
        AudioManager.instance.SoundSE("typing");
        // With i running from 0 to 2 there are three cycles, and the two sweat sprites alternate
        // every 0.3 s.
        for(int i = 0; i <= 2; i++)
        {
            sweat1.SetActive(true);
            sweat2.SetActive(false);
            yield return new WaitForSeconds(0.3f);
            sweat1.SetActive(false);
            sweat2.SetActive(true);
            yield return new WaitForSeconds(0.3f);
        }
        sweat2.SetActive(false);
        imagine1.SetActive(false);
        imagine2.SetActive(false);
        imagine3.SetActive(false);
        StartCoroutine(Anime2());
    }

    /// <summary>
    /// Anime2 waits 1.5 + 1.0 + 0.5 + 1.5 + 1.0 = 5.5 s, then sets the flags that FixedUpdate uses
    /// for the run and the boss exit.
    /// </summary>
    IEnumerator Anime2()
    {
        yield return new WaitForSeconds(1.5f);
        question.SetActive(false);
        boss54.SetActive(false);
        boss55.SetActive(true);
        AudioManager.instance.SoundSE("imagine");
        yield return new WaitForSeconds(1.0f);
        otsu10.SetActive(false);
        otsu11.SetActive(true);
        bag.SetActive(true);
        AudioManager.instance.SoundSE("fire");
        yield return new WaitForSeconds(0.5f);
        boss55.SetActive(false);
        boss56.SetActive(true);
        AudioManager.instance.SoundSE("bossAwake");
        yield return new WaitForSeconds(1.5f);
        boss56.SetActive(false);
        boss57.SetActive(true);
        otsu11.SetActive(false);
        otsu12.SetActive(true);
        AudioManager.instance.SoundSE("drop");
        yield return new WaitForSeconds(1.0f);
        bossAway = true;
        otsuRun = true;
        AudioManager.instance.SoundSE("opEnd");
    }

    /// <summary>
    /// firstOpen still holds the value read in Awake, so the first viewing goes to Stage1 even
    /// though FirstOpen is stored as 1 below, and later viewings go to StageSelect.
    /// </summary>
    public void TapReturnBtn()
    {
        if(firstOpen == 0)
        {
            SceneManager.LoadScene("Stage1");
        } else
        {
            SceneManager.LoadScene("StageSelect");
        }
        AudioManager.instance.SoundSE("s_OK");
        PlayerPrefs.SetInt("FirstOpen", 1);
    }
}
