/*
 * Routes button clicks to userHelp by tag: tags 0 to 3 send the events "event0" to "event3", tags
 * 4 and 5 set "status1" or "status2" and then send "start", and all other tags are ignored.
 */
using UnityEngine;

public class TestButtonListener : MonoBehaviour, iButtonListener
{
    public UserHelp userHelp;
    public void ButtonClick(iTagable tagable)
    {
        int tag = tagable.getTag();
        print("button tag = "+ tag);
        switch (tag)
        {
            case 0:
                userHelp.notifyEvent("event0");
                break;
            case 1:
                userHelp.notifyEvent("event1");
                break;
            case 2:
                userHelp.notifyEvent("event2");
                break;
            case 3:
                userHelp.notifyEvent("event3");
                break;
            case 4:
                userHelp.setStatus("status1");
                userHelp.notifyEvent("start");
                break;
            case 5:
                userHelp.setStatus("status2");
                userHelp.notifyEvent("start");
                break;
            default:
                break;
        }
    }
}
