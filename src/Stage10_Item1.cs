/*
 * Makes an inventory item draggable. It follows the pointer while dragged and, if released over a
 * collider tagged boss2, tells Stage10Manager to run BearToBoss, frees its inventory slot and
 * destroys itself. Released anywhere else, it snaps back to where the drag began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Stage10_Item1 : MonoBehaviour
    , IBeginDragHandler, IDragHandler, IEndDragHandler
{
    Vector3 startPos;
    RectTransform rectTransform;
    bool inBoss2;

    public void OnBeginDrag(PointerEventData e)
    {
        rectTransform = GetComponent<RectTransform>();
        startPos = rectTransform.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        Vector3 mousePos = Input.mousePosition;
        // A z of 10 sets the distance from the camera at which ScreenToWorldPoint places the item.
        mousePos.z = 10;
        transform.position = Camera.main.ScreenToWorldPoint(mousePos);
    }

    public void OnEndDrag(PointerEventData e)
    {
        // The trigger callbacks below keep inBoss2 current while the item overlaps the boss.
        if (inBoss2)
        {
            Stage10Manager Manager = GameObject.Find("StageManager").GetComponent<Stage10Manager>();
            Manager.BearToBoss();
            TagCheck();
            Destroy(gameObject);
        }
        else
        {
            rectTransform.localPosition = startPos;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "boss2")
        {
            inBoss2 = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "boss2")
        {
            inBoss2 = false;
        }
    }

    void TagCheck()
    {
        ItemlistManager ILManager = GameObject.Find("UIManager").GetComponent<ItemlistManager>();

        // The item's own tag names the inventory slot it sits in, and that slot name is passed to
        // SpaceUpdate.
        if (tag == "space1")
        {
            ILManager.SpaceUpdate("space1");
        }
        else if (tag == "space2")
        {
            ILManager.SpaceUpdate("space2");
        }
        else if (tag == "space3")
        {
            ILManager.SpaceUpdate("space3");
        }
        else if (tag == "space4")
        {
            ILManager.SpaceUpdate("space4");
        }
    }
}
