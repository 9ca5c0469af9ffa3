using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using DG.Tweening;

/// <summary>
/// Joins the rooms to the player: the room shown, the items and flags (kept in PlayerPrefs), the
/// item bar, the message and hint boxes, and the end of the game.
/// </summary>
public class GameMgr : MonoBehaviour
{
    public static string[] ITEM_KEYS = { "ITEM_BIN", "ITEM_GOJI_SITA", "ITEM_KEY_LAST" };
    public static string[] FLG_KEYS = { "DATA_BIN_L" };

    public SoundMgr soundMgr;

    // The first room is shown at the start.
    public RoomRootMgr[] rooms;

    // One slot per entry of ITEM_KEYS, in the same order; selImg shows the selected item.
    public Image[] itemImgs;
    public Image selImg;

    public GameObject messObj;
    public Text messText;

    public GameObject hintObj;
    public Text hintText;
    public Image hintImg;
    public Sprite[] hintSps;

    public Image fadeImg;

    public Dictionary<string, int> itemDic = new Dictionary<string, int>();
    public Dictionary<string, int> flgDic = new Dictionary<string, int>();

    public int hintMode = 0;

    private RoomRootMgr nowRoom;
    private string selectedItem = "";
    private bool sousaFlg = true;

    void Start()
    {
        foreach (string key in ITEM_KEYS)
        {
            itemDic[key] = PlayerPrefs.GetInt(key, 0);
        }
        foreach (string key in FLG_KEYS)
        {
            flgDic[key] = PlayerPrefs.GetInt(key, 0);
        }

        messObj.gameObject.SetActive(false);
        hintObj.gameObject.SetActive(false);
        fadeImg.gameObject.SetActive(false);

        updateItemBar();
        showRoom(rooms[0]);
    }

    public void PushBtn(string str)
    {
        if (!sousaFlg) return;

        if (str == "LEFT")
        {
            moveRoom(nowRoom.leftRoomStr);
        }
        else if (str == "RIGHT")
        {
            moveRoom(nowRoom.rightRoomStr);
        }
        else if (str == "BACK")
        {
            moveRoom(nowRoom.backRoomStr);
        }
        else if (str == "HINT")
        {
            hintMode = 1 - hintMode;
            if (nowRoom.isHint)
            {
                nowRoom.setHintMode();
            }
        }
        else if (str == "MESS")
        {
            messObj.gameObject.SetActive(false);
        }
        else if (str == "HINTCLOSE")
        {
            hintObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A tap on the slot of ITEM_KEYS[index] selects that item; a second tap unselects it.
    /// </summary>
    public void pushItem(int index)
    {
        if (!sousaFlg) return;

        selectedItem = (selectedItem == ITEM_KEYS[index]) ? "" : ITEM_KEYS[index];
        updateItemBar();
    }

    /// <summary>
    /// A tap on the current room's objects.
    /// </summary>
    public void pushEvent(string str)
    {
        if (!sousaFlg) return;

        nowRoom.pushEvent(str);
    }

    private void moveRoom(string roomStr)
    {
        if (string.IsNullOrEmpty(roomStr)) return;

        nowRoom.onHide();
        showRoom(System.Array.Find(rooms, r => r.roomStr == roomStr));
        soundMgr.playSE(SoundMgr.GAME_CHANGE);
    }

    private void showRoom(RoomRootMgr room)
    {
        nowRoom = room;
        foreach (RoomRootMgr r in rooms)
        {
            r.gameObject.SetActive(r == room);
        }
        room.changeAction();
    }

    /// <summary>
    /// A slot is shown while its item is 1; an item that is no longer 1 leaves the selection.
    /// </summary>
    private void updateItemBar()
    {
        for (int i = 0; i < ITEM_KEYS.Length; i++)
        {
            itemImgs[i].gameObject.SetActive(itemDic[ITEM_KEYS[i]] == 1);
        }

        if (selectedItem != "" && itemDic[selectedItem] != 1)
        {
            selectedItem = "";
        }

        selImg.gameObject.SetActive(selectedItem != "");
        if (selectedItem != "")
        {
            selImg.sprite = itemImgs[System.Array.IndexOf(ITEM_KEYS, selectedItem)].sprite;
        }
    }

    public bool isSelected(string key)
    {
        return selectedItem == key;
    }

    /// <summary>
    /// Returns false when the item already has the value; 1 means found, 2 used up.
    /// </summary>
    public bool updateValue(string key, int value)
    {
        if (itemDic[key] == value) return false;

        itemDic[key] = value;
        PlayerPrefs.SetInt(key, value);

        if (value == 1)
        {
            soundMgr.playSE(SoundMgr.GAME_FIND);
        }

        updateItemBar();
        return true;
    }

    public void updateFlg(string key, int value)
    {
        flgDic[key] = value;
        PlayerPrefs.SetInt(key, value);
    }

    /// <summary>
    /// While false, taps on the buttons, the item bar and the rooms are ignored.
    /// </summary>
    public void setSousaFlg(bool flg)
    {
        sousaFlg = flg;
    }

    public void showMessage(string str)
    {
        messText.text = str;
        messObj.gameObject.SetActive(true);
    }

    public void showHint(string str)
    {
        hintText.text = str;
        hintImg.gameObject.SetActive(false);
        hintObj.gameObject.SetActive(true);
    }

    /// <summary>
    /// The hint with the picture of hintSps whose name is spName.
    /// </summary>
    public void showHintSp(string str, string spName)
    {
        showHint(str);
        hintImg.sprite = System.Array.Find(hintSps, sp => sp.name == spName);
        hintImg.gameObject.SetActive(true);
    }

    /// <summary>
    /// The last door is open: the game is marked cleared and fades out to the ending.
    /// </summary>
    public void endAnimation()
    {
        setSousaFlg(false);
        PlayerPrefs.SetInt("CLEAR", 1);

        fadeImg.color = new Color(0, 0, 0, 0);
        fadeImg.gameObject.SetActive(true);
        fadeImg.DOColor(new Color(0, 0, 0, 1), 2.0f).OnComplete(
            () => {
                SceneManager.LoadScene("EndingScene");
            }
        );
    }
}
