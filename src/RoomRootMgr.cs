/*
 * Base for each room: it holds the GameMgr link, the room names around it and the hint switch.
 * Subclasses must supply changeAction, pushEvent and setHintMode, while onHide defaults to doing
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class RoomRootMgr : MonoBehaviour
{
    public GameMgr mgr;
    public string roomStr;
    public string leftRoomStr;
    public string rightRoomStr;
    public string backRoomStr;

    public bool isHint;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public virtual void onHide()
    {

    }
    public abstract void changeAction();
    public abstract void pushEvent(string str);
    public abstract void setHintMode();
}
