using UnityEngine;

public class MobShow : MonoBehaviour 
{
    private int selectReward = 2;
    CodeStage.AntiCheat.ObscuredTypes.ObscuredString sceneid = "YOUR_TGSDK_SCENE_ID";
    /// <summary>
    /// Static, so the preload runs once per app session and not again for each MobShow created
    /// later.
    /// </summary>
    private static bool needsPreload = true;

    void Awake()
    {
        // The SDK is only initialized and preloaded while the saved ad setting is not closed.
        if (!PlayerManager.Instance.saveLoad.isAdClose)
        {
            Together.TGSDK.Initialize("YOUR_TGSDK_APP_ID", "YOUR_TGSDK_CHANNEL_ID");
            if (needsPreload)
            {
                Together.TGSDK.PreloadAd();
                needsPreload = false;
            }
        }
    }

   


    void Start()
    {
        #region 广告关闭回调
        // The callbacks are assigned, not added, so only the last MobShow to run Start receives
        // reward and failure events. The reward follows a completed view only, not any close.
        Together.TGSDK.AdRewardSuccessCallback = delegate (string ret)
        {
            AdCloseReward();
        };
        #endregion


        #region 观看失败回调
        Together.TGSDK.AdRewardFailedCallback = delegate (string ret)
        {
            AdFailReward();
        };
        #endregion
    }



    public void ShowAd(int selectReward)
    {
        // Stored so the reward or failure callback, which arrives later, knows which reward was
        // asked for. Only 1 leads to an Account call.
        this.selectReward = selectReward;
        if (Together.TGSDK.CouldShowAd(sceneid))
        {
            Together.TGSDK.ShowAd(sceneid); 
        }
        else
        {
            Debug.Log("无法加载广告");
        }
    }





    public void AdCloseReward()
    {
        if (selectReward == 0)//广告获取经验
        {

        }
        else if (selectReward == 1)//广告获取奖励
        {
            GameObject.Find("Canvas").GetComponent<Account>().AdSuccessReward();
        }
    }

    public void AdFailReward()
    {
        if (selectReward == 0)//广告获取经验
        {

        }
        else if (selectReward == 1)//广告获取奖励
        {
            GameObject.Find("Canvas").GetComponent<Account>().AdFailReward();
        }
    }

}
