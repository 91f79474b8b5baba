/*
 * Forwards value changes to scene objects found by name, each through Unity's SendMessage. The
 * named object, and a component method with the given name, must exist at the moment of each call.
 * Single creates the instance on first access, and the instance holds no state of its own.
 */
using UnityEngine;

//消息管理器
public class MessageManager
{
    private MessageManager() { }
    static private MessageManager single = null;
    static public MessageManager Single
    {
        get
        {
            if (single == null)
            {
                single = new MessageManager();
            }
            return single;
        }
    }

    //增加XP数量
    public void AddXPNum_message(int num)
    {
        // GameObject.Find returns null when no active object has that name, and the call then
        // throws a NullReferenceException.
        GameObject.Find("NumBg").SendMessage("UpdateCurXPNum", num);
    }

    //增加当前小人的数量
    public void AddCurPopulationNum_message(int num)
    {
        GameObject.Find("NumBg").SendMessage("UpdateCurPopulationNum",num);
    }

    //增加最大小人数量
    public void AddMaxPopulationNum_message(int num)
    {
        GameObject.Find("NumBg").SendMessage("UpdateMaxPopulationNum", num);
    }

    //增加金币数量
    public void AddCurGoldNum_message(int num)
    {
        GameObject.Find("NumBg").SendMessage("UpdateCurGoldNum_buy", num);
    }

    //增加城堡血量
    public void AddHomeBlood(float blood)
    {
        GameObject.Find("XueCao").SendMessage("UpdateXueCao", blood);
    }

    //改变路障血量
    public void AddLuZhangBlood(int blood)
    {
        GameObject.Find("LuZhang").SendMessage("DropBlood", blood);
    }

    //初始化路障血量
    public void InitLuZhangBlood()
    {
        GameObject.Find("LuZhang").SendMessage("initBlood");
    }
}
