using UnityEngine;
using System;

/*
 * UIMenuManager
 * 
 * manages scenes within a UI
 */
public class UIMenuManager : MonoBehaviour {

    /// <summary>
    /// Each menu entry is a root object that is shown when its activate message is broadcast and
    /// hidden otherwise.
    /// </summary>
    [Serializable]
    public class MenuInfo
    {
        public GameObject sceneRoot;       // scene to manage
        public string ActivateMsg;         // when we receive this message, activate this scene
        public bool bDefault;              // scene is default
    }

    public MenuInfo[] menuList;             // scene definitions

    // Initialize references
    void Start()
    {
        // All entries flagged default are activated; every other root starts inactive.
        foreach (MenuInfo menuInfo in menuList)
        {
            // let us be notified when this scene is activated
            NUBroadcastMessenger<string>.AddListener(menuInfo.ActivateMsg, ChangeScene);
            // set default scene
            if (menuInfo.bDefault)
            {
                menuInfo.sceneRoot.SetActive(true);
            }
            else // disable all other scenes
            {
                menuInfo.sceneRoot.SetActive(false);
            }
        }
    }

    // called when we receive the 'scene activate message'
    private void ChangeScene(string msg)
    {
        foreach (MenuInfo menuInfo in menuList)
        {
            // After this loop only roots whose ActivateMsg equals msg remain active.
            if (menuInfo.ActivateMsg == msg)          // find the requested scene
            {
                menuInfo.sceneRoot.SetActive(true);       // enable the scene gameobject
            }
            else
            {
                menuInfo.sceneRoot.SetActive(false);      // disable the scene gameobject
            }

        }
    }

    // cleanup an callbacks at destroy
    void OnDestroy()
    {
        // Removes the same listeners added in Start so the static messenger never calls back into
        // this destroyed component.
        foreach (MenuInfo menuInfo in menuList)
        {
            NUBroadcastMessenger<string>.RemoveListener(menuInfo.ActivateMsg, ChangeScene);
        }
    }
}
