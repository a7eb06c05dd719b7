/*
 * Fades in the intro's text lines one after another, then lets a click load the next scene. Start
 * gathers the CanvasGroups under Canvas/AllText and, when a save file exists, unblocks clicks at
 * once and picks the target scene from the saved flags. Update drives CanvasGroupShow each frame
 * until the last line is fully shown. That unblocks clicks and, with a save file, shows the ad and
 * camera-effect buttons two seconds later. The button handlers flip saved settings and mark the
 * chosen option red.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BgIntroduction : MonoBehaviour
{

    public float speed = .2f;
    /// <summary>
    /// This is the default target; Start may replace it with ExpAccount or Event based on the save.
    /// </summary>
    string nextScene = "Start";
    public GameObject adGameObejct;
    bool isClickBlocked = true;
    bool isAllShown=false;
    //模糊文本的cangotroupup组件
    List<CanvasGroup> textCanvasGroup = new List<CanvasGroup>();
    void Start()
    {
        GameObject allText = GameObject.Find("Canvas/AllText");
        for (int i = 0; i < allText.transform.childCount; i++)
        {
            textCanvasGroup.Add(allText.transform.GetChild(i).gameObject.GetComponent<CanvasGroup>());
        }
        if (File.Exists(PlayerManager.Instance.dataPath))
        {
            isClickBlocked = false;
            if (PlayerManager.Instance.saveLoad.isStart)
            {
                // Applies only when the saved isStart is set: a battle or account-scene flag wins
                // over isEvent, and with neither set the target stays Start.
                if (PlayerManager.Instance.saveLoad.isBattle || PlayerManager.Instance.saveLoad.isAccoundScene)
                {
                    nextScene = "ExpAccount";
                }
                else if(PlayerManager.Instance.saveLoad.isEvent)
                {
                    nextScene = "Event";
                }
            }
        }
    }
    void Update()
    {
        if (!isAllShown)
        {
            CanvasGroupShow(0);
        }
    }
    //cangorgroupShow
    public void CanvasGroupShow(int i)
    {
        textCanvasGroup[i].alpha += Time.deltaTime * speed;
        if (textCanvasGroup[i].alpha > .9f)
        {
            textCanvasGroup[i].alpha = 1;
            if (textCanvasGroup.Count >i + 1)
            {
                CanvasGroupShow(i+1);
            }
            else
            {
                isClickBlocked = false;
                if (File.Exists(PlayerManager.Instance.dataPath))
                {
                    // Invoke calls AdButtonShow by name after 2 s, and isAllShown stops Update
                    // from calling CanvasGroupShow again.
                    Invoke("AdButtonShow", 2);
                }
                isAllShown = true;
            }
        }
    }
    //开启广告按钮显示
    public void AdButtonShow()
    {
        // Red (1,0,0) marks the active choice and white the other: the camera button is white
        // while post-processing is on, and the saved isAdClose decides whether the open or the
        // close ad button turns red.
        adGameObejct.SetActive(true);
        if (PlayerManager.Instance.saveLoad.isPostProcessingOpen)
        {
            GameObject.Find("Canvas/GameObject/CameraAdButton").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            GameObject.Find("Canvas/GameObject/CameraAdButton").GetComponent<Image>().color = new Color(1, 0, 0, 1);
        }
        if (!PlayerManager.Instance.saveLoad.isAdClose)
        {
            GameObject.Find("Canvas/GameObject/OpenAdButton").GetComponent<Image>().color = new Color(1, 0, 0, 1);
        }
        else
        {
            GameObject.Find("Canvas/GameObject/CloseAdButton").GetComponent<Image>().color = new Color(1, 0, 0, 1);
        }
    }
    //是否关闭广告模块
    public void AdClose(bool isAdClose)
    {
        if (isAdClose)
        {
            PlayerManager.Instance.saveLoad.isAdClose = true;
            GameObject.Find("Canvas/GameObject/CloseAdButton").GetComponent<Image>().color = new Color(1, 0, 0, 1);
            GameObject.Find("Canvas/GameObject/OpenAdButton").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            PlayerManager.Instance.saveLoad.isAdClose = false;
            GameObject.Find("Canvas/GameObject/OpenAdButton").GetComponent<Image>().color = new Color(1, 0, 0, 1);
            GameObject.Find("Canvas/GameObject/CloseAdButton").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        PlayerManager.Instance.SaveByJson();
    }
    //摄像机效果是否开启
    public void CamerEffectClose()
    {
        // Flips the saved flag, saving at once, and recolours the single camera button with the
        // same white-on, red-off scheme used in AdButtonShow.
        if (PlayerManager.Instance.saveLoad.isPostProcessingOpen)
        {
            PlayerManager.Instance.saveLoad.isPostProcessingOpen = false;
            PlayerManager.Instance.SaveByJson();
            GameObject.Find("Canvas/GameObject/CameraAdButton").GetComponent<Image>().color = new Color(1, 0, 0, 1);
        }
        else
        {
            PlayerManager.Instance.saveLoad.isPostProcessingOpen = true;
            PlayerManager.Instance.SaveByJson();
            GameObject.Find("Canvas/GameObject/CameraAdButton").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
    }
    //切换场景
    public void SceneSwicth()
    {
        if (!isClickBlocked)
        {
            // The click does nothing until isClickBlocked has been cleared in Start or by the
            // finished fade.
            SceneManager.LoadScene(nextScene);
        }
    }
}
