/*
 * Builds the stage select screen from the saved CLEAR value. Each of the 24 stage buttons is
 * tappable only up to the highest stage cleared, an OK mark shows on stages below that, and the
 * panel opens on the page holding the newest unlocked stage. The four pages sit 720 units apart.
 * The arrow buttons set a flag that FixedUpdate turns into a 10-tick slide, after which the page
 * number and arrow visibility are refreshed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class StageSelectManager : MonoBehaviour
{
    public GameObject rightBtn;
    public GameObject leftBtn;
    public GameObject stageBtnPanel;

    public Text pageNoText;

    public GameObject blockPanel;
    public GameObject loadPanel;

    public Image[] stageBtns;

    bool rightBtnTapped;
    bool leftBtnTapped;
    float moveValue;
    int viewNo = 1;
    int clearStageNo;
    int openOK;

    void Awake()
    {
        clearStageNo = PlayerPrefs.GetInt("CLEAR", 0);
        // With CLEAR = 3, buttons 0 to 3 are tappable and OK marks show on 0 to 2. With no save
        // (0), only button 0 is tappable and no OK mark shows.
        openOK = clearStageNo - 1;

        for (int i = 0; i <= 23; i++)
        {
            bool btnEnable;

            if (clearStageNo < i)
            {
                btnEnable = false;
            }
            else
            {
                btnEnable = true;
                stageBtns[i].color = new Color(255, 255, 255, 255);
            }

            stageBtns[i].GetComponent<EventTrigger>().enabled = btnEnable;
        }

        for (int i = 0; i <= 23; i++)
        {
            bool okEnable;

            if (openOK < i)
            {
                okEnable = false;
            }
            else
            {
                okEnable = true;
            }
            GameObject okBtn = stageBtns[i].transform.Find("OK").gameObject;
            okBtn.SetActive(okEnable);
        }

        viewNoCheck();
    }

    void Start()
    {
    }

    void viewNoCheck()
    {
        // Pages hold six stages each; a CLEAR of 7, for example, lands on page 2 with the panel at
        // x = 360.
        if (clearStageNo < 6)
        {
            viewNo = 1;
            stageBtnPanel.transform.localPosition = new Vector3(1080f, 0f, 0f);
        }
        else if (6 <= clearStageNo && clearStageNo < 12)
        {
            viewNo = 2;
            stageBtnPanel.transform.localPosition = new Vector3(360f, 0f, 0f);
        }
        else if (12 <= clearStageNo && clearStageNo < 18)
        {
            viewNo = 3;
            stageBtnPanel.transform.localPosition = new Vector3(-360f, 0f, 0f);
        }
        else if (18 <= clearStageNo && clearStageNo <= 24)
        {
            viewNo = 4;
            stageBtnPanel.transform.localPosition = new Vector3(-1080f, 0f, 0f);
        }
        BtnManager();
        RefreshPageNo();
    }

    void FixedUpdate()
    {
        // 10 ticks of 72 units moves exactly one page, 720 units, for example from 1080 to 360.
        // blockPanel stays up during the slide, and BtnManager hides it at the end.
        if (rightBtnTapped == true && moveValue < 10f)
        {
            stageBtnPanel.transform.localPosition += new Vector3(-72f, 0f, 0f);
            moveValue++;
            blockPanel.SetActive(true);
        }
        else if (rightBtnTapped == true && moveValue >= 10f)
        {
            rightBtnTapped = false;
            moveValue = 0f;
            viewNo = viewNo + 1;
            BtnManager();
            RefreshPageNo();
        }

        // Both directions share moveValue. BtnManager hides the left arrow on page 1 and the right
        // arrow on page 4, so the slide cannot run past either end.
        if (leftBtnTapped == true && moveValue < 10f)
        {
            stageBtnPanel.transform.localPosition += new Vector3(72f, 0f, 0f);
            moveValue++;
            blockPanel.SetActive(true);
        }
        else if (leftBtnTapped == true && moveValue >= 10f)
        {
            leftBtnTapped = false;
            moveValue = 0f;
            viewNo = viewNo - 1;
            BtnManager();
            RefreshPageNo();
        }
    }

    void BtnManager()
    {
        blockPanel.SetActive(false);

        if (viewNo == 1)
        {
            rightBtn.SetActive(true);
            leftBtn.SetActive(false);
        }
        else if (viewNo == 4)
        {
            rightBtn.SetActive(false);
            leftBtn.SetActive(true);
        }
        else
        {
            rightBtn.SetActive(true);
            leftBtn.SetActive(true);
        }
    }

    void RefreshPageNo()
    {
        pageNoText.text = viewNo + " / 4";
    }

    public void TapRightBtn()
    {
        rightBtnTapped = true;
    }

    public void TapLeftBtn()
    {
        leftBtnTapped = true;
    }

    public void TapSelectNo(int stageNo)
    {
        loadPanel.SetActive(true);
        // Loads the scene named Stage followed by the number the button passes, for example
        // Stage10.
        SceneManager.LoadScene("Stage" + stageNo);
    }

    public void TapOpeningBtn()
    {
        SceneManager.LoadScene("Opening");
        AudioManager.instance.SoundSE("s_OK");
    }
}
