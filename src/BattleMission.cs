/*
 * Chooses the two mission goals for the current level, writes them onto the Set panel's toggles
 * and records each goal's completion once. Awake finds both toggles by path. Start reads the saved
 * level, clears the toggles, fills levelRequire and then hides the parent panel; at level 8 it
 * hides this mission object and shows MissionText instead. ToggleIsOn is the completion entry
 * point: it ticks a goal's toggle once and adds one to the saved expGetWay[3].
 */
using UnityEngine;
using UnityEngine.UI;
public class BattleMission : MonoBehaviour
{
    public Text expText;
    Toggle fristMissionToggle;
    Toggle secondMissionToggle;
    //关卡要求 0:第一个要求逻辑0:草地地块元素 1:火地块元素 2:水地块元素；1:第一个要求逻辑的数量，2:第二个要求逻辑3:攻击元素、4:连续点击地块；3:第二个要求逻辑的数量
    public int[,] levelRequire = { { 0, 0 }, { 1, 1 } };
    int currentLevel = 1;
    bool[] isMissionDone = new bool[2];
    private void Awake()
    {
        fristMissionToggle = GameObject.Find("Canvas/BossBg/Set/SetImage/Mission/MissionOneToggle").GetComponent<Toggle>();
        secondMissionToggle = GameObject.Find("Canvas/BossBg/Set/SetImage/Mission/MissionSecondToggle").GetComponent<Toggle>();
    }
    void Start()
    {
        currentLevel = PlayerManager.Instance.saveLoad.Level;
        //任务为7内进行，大于7后则关闭掉任务面板，以防止随机问题
        if (currentLevel != 8)
        {
            fristMissionToggle.isOn = false;
            secondMissionToggle.isOn = false;
            JudgeLevelMission();
        }
        else
        {
            gameObject.SetActive(false);
            GameObject.Find("Canvas/BossBg/Set/SetImage/MissionText").gameObject.SetActive(true);
        }
        // The parent is hidden last, after Awake has found the toggles by path, because
        // GameObject.Find only returns active objects.
        transform.parent.gameObject.SetActive(false);
    }
    //每一关初始设置
    private void JudgeLevelMission()
    {
        //随机：0:草地地块元素 1:火地块元素 2:水地块元素
        levelRequire[0, 0] = Random.Range(0, 3);
        //第二个要求逻辑：连续点击地块
        levelRequire[1, 0] = 4;
        //初始的七个为随机数
        switch (currentLevel)
        {
            case 0:
                //第一个要求逻辑的数量
                levelRequire[0, 1] = 4;
                //第二个要求逻辑的数量
                if (levelRequire[1, 0] == 3)
                {
                    levelRequire[1, 1] = 1;
                }
                else
                {
                    levelRequire[1, 1] = 3;
                }
                break;
            case 1:
                levelRequire[0, 1] = 4;
                if (levelRequire[1, 0] == 3)
                {
                    levelRequire[1, 1] = Random.Range(1, 3);
                }
                else
                {
                    levelRequire[1, 1] = Random.Range(3, 5);
                }
                break;
            // Random.Range with int arguments excludes its upper bound, so Range(0, 3) for the
            // element gives 0, 1 or 2, and Range(4, 6) gives 4 or 5. Levels share tiers in pairs:
            // 2–3 need 4–5 of the element and 3–5 clicks in one turn, 4–5 need 6–7 and 5–7, and
            // 6–7 need 8–9 and 7–9.
            case 2:
            case 3:
                levelRequire[0, 1] = Random.Range(4, 6);
                if (levelRequire[1, 0] == 3)
                {
                    levelRequire[1, 1] = Random.Range(2, 4);
                }
                else
                {
                    levelRequire[1, 1] = Random.Range(3, 6);
                }
                break;
            case 4:
            case 5:
                levelRequire[0, 1] = Random.Range(6, 8);
                if (levelRequire[1, 0] == 3)
                {
                    levelRequire[1, 1] = Random.Range(3, 6);
                }
                else
                {
                    levelRequire[1, 1] = Random.Range(5, 8);
                }
                break;
            case 6:
            case 7:
                levelRequire[0, 1] = Random.Range(8, 10);
                if (levelRequire[1, 0] == 3)
                {
                    levelRequire[1, 1] = Random.Range(5, 8);
                }
                else
                {
                    levelRequire[1, 1] = Random.Range(7, 10);
                }
                break;
            // Any other level keeps the amounts already stored in levelRequire.
            default:
                break;
        }
        ShowMissionText();
    }
    //显示任务面板数据
    void ShowMissionText()
    {
        // The placeholders are replaced by the element name for kinds 0 to 2. With kind 1 and
        // amount 5 the first toggle reads 火元素收集量达到5点, and with kind 4 the second reads
        // 一回合内连续点击地块达到N点.
        string[] missionStr = { "1", "2" };
        switch (levelRequire[0, 0])
        {
            case 0:
                missionStr[0] = "草";
                break;
            case 1:
                missionStr[0] = "火";
                break;
            case 2:
                missionStr[0] = "水";
                break;
            default:
                break;
        }
        fristMissionToggle.transform.GetChild(1).GetComponent<Text>().text = missionStr[0] + "元素收集量达到" + levelRequire[0, 1] + "点";
        switch (levelRequire[1, 0])
        {
            case 3:
                missionStr[1] = "攻击";
                secondMissionToggle.transform.GetChild(1).GetComponent<Text>().text = missionStr[1] + "元素收集量达到" + levelRequire[1, 1] + "点";
                break;
            case 4:
                missionStr[1] = "连续点击";
                secondMissionToggle.transform.GetChild(1).GetComponent<Text>().text = "一回合内" + missionStr[1] + "地块达到" + levelRequire[1, 1] + "点";
                break;
            default:
                break;
        }
    }
    //任务完成将复选框设置为true
    public void ToggleIsOn(int whichOne)
    {
        // 0 ticks the first goal; any other value ticks the second.
        switch (whichOne)
        {
            case 0:
                // isMissionDone makes each reward one-time per battle even if completion is reported
                // again.
                if (!isMissionDone[0])
                {
                    fristMissionToggle.isOn = true;
                    isMissionDone[0] = true;
                    // Each goal, when completed, adds 1 to expGetWay[3] and saves right away.
                    PlayerManager.Instance.saveLoad.expGetWay[3]+=1;
                    PlayerManager.Instance.SaveByJson();
                }
                break;
            default:
                if (!isMissionDone[1])
                {
                    secondMissionToggle.isOn = true;
                    isMissionDone[1] = true;
                    PlayerManager.Instance.saveLoad.expGetWay[3] += 1;
                    PlayerManager.Instance.SaveByJson();
                }
                break;
        }
    }
}
