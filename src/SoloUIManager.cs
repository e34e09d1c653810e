/*
 * Keeps at most one UI object shown per named slot. Each SoloUIManager adds itself to the shared
 * static dict under its GameObject name when enabled. When a SoloAssign is enabled, it calls
 * PushUI with its soloName, which closes the slot's previous UI, records the new object as
 * currentUI, and then fires OnUIIsInArea with true. The manager for a slot must be enabled before
 * its SoloAssign objects, or the dict lookup in SoloAssign finds no entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoloAssign : MonoBehaviour
{
    public string soloName;

    void OnEnable()
    {
        SoloUIManager.PushUI(soloName, gameObject);
        SoloUIManager managerScripts = SoloUIManager.dict[soloName];
        managerScripts.OnUIIsInArea.doAction(true);
    }

    void OnDisable()
    {
        SoloUIManager managerScripts = SoloUIManager.dict[soloName];
        // Only the current UI reports leaving. A UI already replaced by a later PushUI stays
        // silent when it is disabled.
        if(managerScripts.currentUI == gameObject)
        {
            managerScripts.OnUIIsInArea.doAction(false);
        }
    }
}

public class SoloUIManager : MonoBehaviour
{
    public static Dictionary<string, SoloUIManager> dict;
    [HideInNormalInspector]
    public GameObject currentUI;
    public DCAction<bool> OnUIIsInArea;
    void OnEnable()
    {
        if(dict == null)
        {
            dict = new Dictionary<string, SoloUIManager>();
        }
        // The key is the GameObject name, so soloName must match it, and a later manager with the
        // same name replaces the earlier entry.
        dict[gameObject.name] = this;
    }

    /// <summary>
    /// 새로운 UI를 띄울때는 기존UI를 꺼준다.
    /// </summary>
    public static void PushUI(string soloName, GameObject uiObject)
    {
        if (dict == null)
        {
            dict = new Dictionary<string, SoloUIManager>();
        }
        
        if (dict.ContainsKey(soloName) == false)
        {
            return;
        }

        SoloUIManager manager = dict[soloName];

        // Pushing the UI that is already current does nothing, so it is not closed and taken back.
        if(manager.currentUI != null && manager.currentUI == uiObject)
        {
            return;
        }

        DCAnimateClose animateClose = null;
        if(manager.currentUI != null)
        {
            animateClose = manager.currentUI.GetComponent<DCAnimateClose>();
        }

        if(manager.currentUI != null && manager.currentUI.activeSelf)
        {
            // The old UI is closed only while active, and not when its DCAnimateClose already has
            // isQuit or isKill set.
            if(animateClose == null || (animateClose.isQuit == false && animateClose.isKill == false) )
            {
                if(manager.currentUI.tag == "UIInstance")
                {
                    GameObjectProvider.Instance.KillObject(manager.currentUI);
                }
                else
                {
                    GameObjectProvider.Instance.QuitObject(manager.currentUI);
                }
            }
        }
        // This runs even when the old UI was not closed, so the pushed object always becomes
        // current.
        manager.currentUI = uiObject;
    }
}
