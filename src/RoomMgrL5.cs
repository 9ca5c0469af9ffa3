/*
 * Runs a locked door. An ITEM_KEY_LAST value of 2 marks it unlocked and keeps the door image
 * visible. Pressing with the key selected plays the key sound, stores 2 and shows the door.
 * Pressing once it holds 2 calls endAnimation. Otherwise the locked message is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomMgrL5 : RoomRootMgr
{
    public Button hintBtn1;

    public Image doorImg;

    void Start()
    {
    }

    public override void changeAction()
    {
        if (mgr.itemDic["ITEM_KEY_LAST"] == 2)
        {
            doorImg.gameObject.SetActive(true);
        }
        else
        {
            doorImg.gameObject.SetActive(false);
        }

        if (isHint)
        {
            setHintMode();
        }
    }

    public override void pushEvent(string str)
    {
        // The selected-key check comes first, so pressing with the key still selected after
        // unlocking stores 2 again instead of reaching endAnimation.
        if (mgr.isSelected("ITEM_KEY_LAST"))
        {
            mgr.soundMgr.playSE(SoundMgr.GAME_COM_KEY);
            // The return value is not checked, so the door image and sound follow even if the
            // update reports failure.
            mgr.updateValue("ITEM_KEY_LAST", 2);
            doorImg.gameObject.SetActive(true);
        }
        else if (mgr.itemDic["ITEM_KEY_LAST"] == 2)
        {
            mgr.endAnimation();
        }
        else
        {
            mgr.showMessage("鍵がかかっている");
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
