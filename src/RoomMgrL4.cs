/*
 * Shows the bin image in the room until ITEM_BIN is nonzero. Any pushEvent tries to set ITEM_BIN
 * to 1 and hides the image when that succeeds. The hint button follows mgr.hintMode.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomMgrL4 : RoomRootMgr
{
    public Button hintBtn1;
    public Image binImg;

    void Start()
    {
    }

    public override void changeAction()
    {
        if (mgr.itemDic["ITEM_BIN"] == 0)
        {
            binImg.gameObject.SetActive(true);
        }
        else
        {
            binImg.gameObject.SetActive(false);
        }

        if (isHint)
        {
            setHintMode();
        }
    }

    public override void pushEvent(string str)
    {
        // The event string is ignored, so every event sent to this room is treated as picking up
        // the bin.
        if (mgr.updateValue("ITEM_BIN", 1))
        {
            binImg.gameObject.SetActive(false);
        }
    }

    public override void setHintMode()
    {
        if (mgr.hintMode == 1)
        {
            hintBtn1.gameObject.SetActive(true);
        }
        else
        {
            hintBtn1.gameObject.SetActive(false);
        }
    }
    public void pushHintBtn(int index)
    {

    }

    void Update()
    {

    }
}
