/*
 * Shows a gallery of collected items. Start maps the system language to one of five CSV resources
 * and header strings, and sets the Chinese or Korean font where needed. LoadCSV then reads that
 * resource line by line into itemDatabase, splitting each line on semicolons. RefreshThumbnail
 * locks every thumbnail from 1 to 26 whose PlayerPrefs "ITEM" flag is 0, so TapThumbnail fires
 * only for items already obtained and uses the passed id as a row index into the database.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class ItemLibraryManager : MonoBehaviour
{
    public Text headerText;
    public string headerText_jp;
    public string headerText_en;
    public string headerText_cn;
    public string headerText_tw;
    public string headerText_ko;
    public GameObject dialogPanel;
    public Text itemNameText;
    public Image itemImage;
    public Text itemStatusText;
    public Image[] thumbnails;
    public Sprite noGet;
    public Font zhFont;
    public Font koFont;

    string fileName;
    TextAsset csvFile;
    /// <summary>
    /// Holds one row per CSV line in file order, and the row index is the itemID passed to
    /// TapThumbnail. Fields 1 to 3 of a row hold the name, the status text and the image resource
    /// name.
    /// </summary>
    List<string[]> itemDatabase = new List<string[]>();

    // Start is called before the first frame update
    void Start()
    {
        //言語を取得してデータベースを取得
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            fileName = "ItemDatabase_jp";
            headerText.text = headerText_jp;
        }
        else if (Application.systemLanguage == SystemLanguage.English)
        {
            fileName = "ItemDatabase_en";
            headerText.text = headerText_en;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            fileName = "ItemDatabase_cn";
            headerText.text = headerText_cn;
            headerText.font = zhFont;
            itemNameText.font = zhFont;
            itemStatusText.font = zhFont;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            fileName = "ItemDatabase_tw";
            headerText.text = headerText_tw;
            headerText.font = zhFont;
            itemNameText.font = zhFont;
            itemStatusText.font = zhFont;
        }
        else if (Application.systemLanguage == SystemLanguage.Korean)
        {
            fileName = "ItemDatabase_ko";
            headerText.text = headerText_ko;
            headerText.font = koFont;
            itemNameText.font = koFont;
            itemStatusText.font = koFont;
        }
        else
        {
            fileName = "ItemDatabase_en";
            headerText.text = headerText_en;
        }

        LoadCSV();

    }

    void LoadCSV()
    {
        // Resources.Load returns null when no asset exists at "CSV/" plus fileName under a
        // Resources folder, and csvFile.text would then throw.
        csvFile = Resources.Load("CSV/" + fileName) as TextAsset; //fileNameのファイルを探す
        StringReader reader = new StringReader(csvFile.text); //StringReaderクラスを使用し宣言したStringReader型のreader変数に、先ほど取得したテキストファイルの中身を格納
        // Peek returns -1 once nothing is left to read, so a trailing newline at the end of the
        // file does not add an empty row.
        while (reader.Peek() > -1) //csvファイルの一番下まで読み込みを続ける
        {
            string line = reader.ReadLine(); //1行ずつ読み込み
            // Fields are separated by semicolons, not commas, so commas can appear inside item
            // names and descriptions.
            string[] values = line.Split(';'); //;ごとに記されている文字列を読み込み、values配列の値にしていく
            itemDatabase.Add(values); //List型の配列、itemDatabaseに、values配列の値を代入していく
        }


        RefreshThumbnail();

    }

    void RefreshThumbnail()
    {
        // The array is sized 27 so item numbers 1 to 26 can index it directly, and thumbnails must
        // hold at least 27 entries as well.
        int[] itemHit = new int[27];

        for(int i = 1; i <= 26; i++)
        {
            // The default of 0 means an item that was never recorded counts as not obtained.
            itemHit[i] = PlayerPrefs.GetInt("ITEM" + i, 0);
                    
            if(itemHit[i] == 0)
            {
                // Disabling the EventTrigger stops taps on a locked thumbnail. Obtained thumbnails
                // keep the sprite assigned in the scene.
                thumbnails[i].GetComponent<EventTrigger>().enabled = false;
                thumbnails[i].sprite = noGet;
            }

        }
    }

    //ReturnButton
    public void TapReturnBtn()
    {
        SceneManager.LoadScene("StageSelect");
        AudioManager.instance.SoundSE("s_OK");
    }

    //OKbutton on Dialog
    public void TapOkBtn()
    {
        dialogPanel.SetActive(false);
        AudioManager.instance.SoundSE("s_OK");
    }

    //アイテムのThumbnailを押した時
    public void TapThumbnail(int itemID)
    {
        // For example, TapThumbnail(5) reads itemDatabase[5], which is the sixth CSV line, and
        // shows its fields 1, 2 and 3 in the dialog.
        dialogPanel.SetActive(true);

        string nameText = itemDatabase[itemID][1];
        string statusText = itemDatabase[itemID][2];
        string imageName = itemDatabase[itemID][3];

        OpenItem(nameText, statusText, imageName);

        AudioManager.instance.SoundSE("s_get");
    }

    void OpenItem(string nameText, string statusText, string imageName)
    {
        itemNameText.text = nameText;
        itemStatusText.text = statusText;
        // The sprite path is "Item/" plus the CSV image name; if no sprite has that name, Load
        // returns null and the image is left with no sprite.
        itemImage.sprite = Resources.Load<Sprite>("Item/" + imageName);
    }






}
