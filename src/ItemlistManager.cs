using UnityEngine;

/// <summary>
/// The stage's item list of four spaces. An item takes the first free space and its tag names that
/// space, so the item can free it again when it is used up.
/// </summary>
public class ItemlistManager : MonoBehaviour
{
    // The stage's items, in the order of the numbers the stage manager gives UIManager.NumberCheck.
    public GameObject[] items;
    public GameObject[] spaces;

    bool[] spaceUsed = new bool[4];

    public void DisplayItem(int itemNo)
    {
        for (int i = 0; i < spaceUsed.Length; i++)
        {
            if (spaceUsed[i] == false)
            {
                spaceUsed[i] = true;
                GameObject item = items[itemNo - 1];
                item.transform.position = spaces[i].transform.position;
                item.tag = "space" + (i + 1);
                item.SetActive(true);
                return;
            }
        }
    }

    public void SpaceUpdate(string spaceTag)
    {
        // "space1" to "space4"
        int spaceNo = int.Parse(spaceTag.Substring(5));
        spaceUsed[spaceNo - 1] = false;
    }
}
