/*
 * Steps a first-battle intro through the child panels of Canvas/GameHint and then fades the panel
 * out so play can begin. StartValue caches the scene objects, shows the first panel and pauses the
 * battle music when audio is on. Each further StartHint call swaps to the next panel, and the call
 * after the fourth panel starts the fade that Update runs. When the fade ends, Update hides the
 * panel, resumes the music, clears centerGame.isStart, saves that the first battle is done and
 * resets the panel counter.
 */
using UnityEngine;
using UnityEngine.UI;
public class BattleHint : MonoBehaviour
{
    //游戏初始化提示物
    GameObject gameHint;
    //游戏提示CanvasGropu，用于修改透明度
    CanvasGroup hintCanvanGroup;
    CenterGame centerGame;
    HighLightShow highLightShow;
    //判断提示是否结束，是否开始透明度初始化
    bool isHintOver = true;
    /// <summary>
    /// Static, so the panel position is shared by all instances and outlives a scene load until
    /// Update sets it back to 0 when the fade ends.
    /// </summary>
    private static int whichChild;
    void Update()
    {
        //是否开始透明度初始化
        if (!isHintOver)
        {
            //透明度减少，值越小则透明度越高
            hintCanvanGroup.alpha -= Time.deltaTime;
            // Alpha falls by one unit per second, so from 1 it drops below .5 after about half a
            // second and is then snapped to 0 instead of fading further.
            if (hintCanvanGroup.alpha < .5f)
            {
                //战斗开始
                if (PlayerManager.Instance.saveLoad.isAudioOpen == true)
                {
                    centerGame.battleAudioSource.Play();
                }
                hintCanvanGroup.alpha = 0;
                gameHint.transform.GetChild(3).gameObject.SetActive(false);
                gameHint.SetActive(false);
                
                centerGame.isStart = false;
                //记录是否是第一次游戏战斗
                PlayerManager.Instance.saveLoad.isFristBattle = false;
                PlayerManager.Instance.SaveByJson();
                whichChild = 0;
                isHintOver = true;
            }
        }
    }
    //第一步初始化
    public void StartValue()
    {
        //获取中心格子父节点的高亮脚本
        highLightShow = GameObject.Find("CenGame/4").transform.GetChild(0).GetComponent<HighLightShow>();
        //获取提示物体
        gameHint = GameObject.Find("Canvas/GameHint");
        //获取中间地块脚本
        centerGame = GameObject.Find("CenGame").GetComponent<CenterGame>();
        //获取提示面板组件canvasgroup
        hintCanvanGroup = gameHint.GetComponent<CanvasGroup>();
        //开始提示
        StartHint();
        if (PlayerManager.Instance.saveLoad.isAudioOpen == true)
        {
            centerGame.battleAudioSource.Pause();
        }
    }

    //开始按钮交互面板
    public void StartHint()
    {
        //当静态变量不为4时，开始显示不同的提示面板
        if (whichChild != 4)
        {
            //当为第一个提示面板时
            if (whichChild == 0)
            {
                gameHint.transform.GetChild(whichChild).gameObject.SetActive(true);
            }
            else
            {
                //这时的提示面板为9个格子时，将高亮打开
                if (whichChild == 1)
                {
                    highLightShow.HightLightAllTime(Color.green);
                }
                //否则就关闭
                else
                {
                    highLightShow.HightLightOff();
                }
                gameHint.transform.GetChild(whichChild).gameObject.SetActive(true);
                gameHint.transform.GetChild(whichChild - 1).gameObject.SetActive(false);
            }
        }
        else
        {
            isHintOver = false;
        }
        // Across calls the counter shows panels 0 to 3; the call made at 4 starts the fade and
        // leaves the counter at 5 until Update resets it.
        whichChild++;
    }
}
