/*
 * Runs a room's book view and its hint buttons. Opening the book shows the paper image only once
 * DATA_BIN_L is 1. The paper's sprite and button then depend on whether ITEM_GOJI_SITA is still 0.
 * Pressing GOJI with ITEM_BIN selected sets the flag and starts binAnime, which reveals the paper
 * after one second. Pressing it again while the item is 0 tries to take the paper. Any other press
 * closes the book.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoomMgrL3 : RoomRootMgr
{
    /// <summary>
    /// All four hint buttons are shown together when mgr.hintMode is 1 and hidden for any other
    /// value.
    /// </summary>
    public GameObject hintBtn1;
    public GameObject hintBtn2;
    public GameObject hintBtn3;
    public GameObject hintBtn4;

    public GameObject bookObj;
    public Image gojiImg;
    /// <summary>
    /// Index 0 is used while the paper can still be taken and index 1 once ITEM_GOJI_SITA is
    /// nonzero, so the array needs at least two sprites.
    /// </summary>
    public Sprite[] gojiSps;
    public Button gojiBtn;


    void Start()
    {
    }

    public override void changeAction()
    {
        // The book is closed on every changeAction call, so it never stays open from an earlier
        // visit.
        bookObj.gameObject.SetActive(false);

        if (isHint)
        {
            setHintMode();
        }
    }

    public override void pushEvent(string str)
    {
        if (str == "BOOK")
        {
            // While the flag is 0 the paper image is hidden, but the button stays active so GOJI
            // can still be pressed to apply the bin.
            if (mgr.flgDic["DATA_BIN_L"] == 1)
            {
                gojiImg.gameObject.SetActive(true);

                if (mgr.itemDic["ITEM_GOJI_SITA"] == 0)
                {
                    gojiImg.sprite = gojiSps[0];
                    gojiBtn.gameObject.SetActive(true);
                }
                else
                {
                    gojiImg.sprite = gojiSps[1];
                    gojiBtn.gameObject.SetActive(false);
                }
            }
            else
            {
                gojiImg.gameObject.SetActive(false);
                gojiBtn.gameObject.SetActive(true);
            }

            bookObj.gameObject.SetActive(true);
        }
        else if (str == "GOJI")
        {
            // The branches are checked in order. The first needs the flag at 0, the second needs
            // the flag at 1 and the item at 0. Any other case, such as the item already taken or
            // no bin selected while the flag is 0, falls through to CLOSE.
            if (mgr.isSelected("ITEM_BIN") && mgr.flgDic["DATA_BIN_L"] == 0)
            {
                mgr.soundMgr.playSE(SoundMgr.GAME_COM_EKITAI);
                mgr.updateFlg("DATA_BIN_L", 1);
                StartCoroutine(binAnime());
            }
            else if (mgr.flgDic["DATA_BIN_L"] == 1 && mgr.itemDic["ITEM_GOJI_SITA"] == 0)
            {
                // The sound, button and sprite change only when updateValue reports success. On
                // false the book stays as it is.
                if (mgr.updateValue("ITEM_GOJI_SITA", 1))
                {
                    mgr.soundMgr.playSE(SoundMgr.GAME_COM_MEKURU);
                    gojiBtn.gameObject.SetActive(false);
                    gojiImg.sprite = gojiSps[1];
                }
            }
            else
            {
                pushEvent("CLOSE");
            }
        }
        else if (str == "CLOSE")
        {
            bookObj.gameObject.SetActive(false);
        }
    }

    IEnumerator binAnime()
    {
        // Player input is switched off for the one-second reveal and turned back on at the end of
        // the coroutine.
        mgr.setSousaFlg(false);

        gojiImg.gameObject.SetActive(true);

        yield return new WaitForSeconds(1.0f);

        mgr.showMessage("薄い紙が浮かび上がった");
        gojiImg.sprite = gojiSps[0];
        gojiBtn.gameObject.SetActive(true);

        mgr.setSousaFlg(true);
    }

    public override void setHintMode()
    {
        if (mgr.hintMode == 1)
        {
            hintBtn1.gameObject.SetActive(true);
            hintBtn2.gameObject.SetActive(true);
            hintBtn3.gameObject.SetActive(true);
            hintBtn4.gameObject.SetActive(true);
        }
        else
        {
            hintBtn1.gameObject.SetActive(false);
            hintBtn2.gameObject.SetActive(false);
            hintBtn3.gameObject.SetActive(false);
            hintBtn4.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Indices 0 to 3 each show one hint, and any other index does nothing. Indices 1 to 3 all pass
    /// the same key, HINT_L3_1, to showHintSp.
    /// </summary>
    public void pushHintBtn(int index)
    {
        if (index == 0)
        {
            mgr.showHint("手がかりはこれまでの道のりにあるようです");
        }
        else if (index == 1)
        {
            mgr.showHintSp("この紙、どこか変ですね", "HINT_L3_1");
        }
        else if (index == 2)
        {
            mgr.showHintSp("5時→ごじ→誤字", "HINT_L3_1");
        }
        else if (index == 3)
        {
            mgr.showHintSp("のこりはＨとＩとＫの部屋に", "HINT_L3_1");
        }
    }

    void Update()
    {

    }
}
