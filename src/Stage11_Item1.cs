/*
 * Draggable item for stage 11. While dragged it follows the pointer. On release it calls
 * StickToDrum or StickToTaiko on Stage11Manager, depending on which tagged collider it is over,
 * then frees its inventory slot and destroys itself. Released elsewhere, it returns to the local
 * position saved when the drag began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Stage11_Item1 : MonoBehaviour
    , IBeginDragHandler, IDragHandler, IEndDragHandler
{
    Vector3 startPos;
    RectTransform rectTransform;
    bool inDrum, inTaiko;

    public void OnBeginDrag(PointerEventData e)
    {
        rectTransform = GetComponent<RectTransform>();
        // startPos is recorded on every drag, so a missed drop returns the item to where that drag
        // started.
        startPos = rectTransform.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        Vector3 mousePos = Input.mousePosition;
        mousePos.z = 10;
        transform.position = Camera.main.ScreenToWorldPoint(mousePos);
    }

    public void OnEndDrag(PointerEventData e)
    {
        // If the item overlaps both targets, the drum wins because it is tested first.
        if (inDrum)
        {
            Stage11Manager Manager = GameObject.Find("StageManager").GetComponent<Stage11Manager>();
            Manager.StickToDrum();
            TagCheck();
            Destroy(gameObject);
        }
        else if (inTaiko)
        {
            Stage11Manager Manager = GameObject.Find("StageManager").GetComponent<Stage11Manager>();
            Manager.StickToTaiko();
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
        // Enter and exit each touch only the matching flag, so the drum and taiko overlaps are
        // tracked independently.
        if (other.gameObject.tag == "drum")
        {
            inDrum = true;
        }
        else if (other.gameObject.tag == "taiko")
        {
            inTaiko = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "drum")
        {
            inDrum = false;
        }
        else if (other.gameObject.tag == "taiko")
        {
            inTaiko = false;
        }
    }

    void TagCheck()
    {
        ItemlistManager ILManager = GameObject.Find("UIManager").GetComponent<ItemlistManager>();

        // Maps its tag, space1 to space4, to the slot name passed to SpaceUpdate; any other tag
        // frees no slot.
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
