using UnityEngine;
using LitJson;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
/// <summary>
/// Singleton that owns the save data in Save.json under persistentDataPath.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    public static PlayerManager Instance
    {
        get
        {
            // An existing scene component is reused. Only a newly created host gets
            // DontDestroyOnLoad.
            if (_instance == null)
            {
                PlayerManager found = FindObjectOfType<PlayerManager>();  //在场景中找PlayerManager这个组件
                if (found != null)
                {
                    //如果场景中有这个组件，那就把它赋值给instance这个全局变量  
                    _instance = found;
                }
                else
                {
                    GameObject _host = new GameObject("PlayerManager");  //创建一个空的gameobject
                    _instance = _host.AddComponent<PlayerManager>();   //将PlayerManager这个组件附在这个空gameobject上
                    DontDestroyOnLoad(_host);
                }
            }
            return _instance;
        }
    }
    private static PlayerManager _instance;
    public Save saveLoad;
    public ObscuredString dataPath;

    // 转化为json 字符串
    string saveToJson;
    // 转化为对象
    string saveToObect;
    // 存档输出
    StreamWriter sw;
    // 存档读取
    StreamReader sr;

    void Awake()
    {
        // The path is set before LoadByJosn runs. If the file is missing, the Save defaults stay
        // in place.
        dataPath = Application.persistentDataPath + "/Save.json";
        saveLoad = new Save();
        LoadByJosn();
    }

    // 存储方法
    public void SaveByJson()
    {
        // Each save overwrites the whole file with the current saveLoad.
        // 转化为 json 字符串
        saveToJson = JsonMapper.ToJson(saveLoad);
        //实例化 存档
        sw = new StreamWriter(dataPath);
        // 写入存档
        sw.Write(saveToJson);
        // 关闭 流
        sw.Close();
    }

    // 读取方法
    public void LoadByJosn()
    {
        if (File.Exists(dataPath))
        {
            sr = new StreamReader(dataPath);
            saveToObect = sr.ReadToEnd();
            sr.Close();
            // Replaces saveLoad entirely. Any values absent from the file keep their Save
            // defaults.
            saveLoad = JsonMapper.ToObject<Save>(saveToObect);
        }
        else
            Debug.Log("this file did not exist !");
    }

    /// <summary>
    /// Resets progress to a fresh Save but keeps talent points, audio, tutorial flags, talent
    /// skills, finished characters, redeemed codes and the intro's options, then writes to disk.
    /// talentSkill and isSuccessPlayer must have at least 4 entries.
    /// </summary>
    public void InistanceSave()
    {
        int talent = saveLoad.Talent;
        bool isAudio = saveLoad.isAudioOpen;
        bool[] tempReward = saveLoad.isReward;
        bool isAd = saveLoad.isAdClose, isPost = saveLoad.isPostProcessingOpen;

        bool[] tempEvent = { true, true };

        tempEvent[0] = saveLoad.isFristEvent;
        tempEvent[1] = saveLoad.isFristBattle;

        bool[] tempTalentSkill = new bool[4];
        bool[] tempSuccessPlayer = new bool[4];
        for (int i = 0; i < 4; i++)
        {
            tempTalentSkill[i] = saveLoad.talentSkill[i];
            tempSuccessPlayer[i] = saveLoad.isSuccessPlayer[i];
        }
        saveLoad = new Save();
        saveLoad.Talent = talent;
        saveLoad.isAudioOpen = isAudio;
        saveLoad.isReward = tempReward;
        saveLoad.isAdClose = isAd;
        saveLoad.isPostProcessingOpen = isPost;
        saveLoad.isFristEvent = tempEvent[0];
        saveLoad.isFristBattle = tempEvent[1];

        for (int i = 0; i < 4; i++)
        {
            saveLoad.talentSkill[i] = tempTalentSkill[i];
            saveLoad.isSuccessPlayer[i] = tempSuccessPlayer[i];
        }
        SaveByJson();
    }

}
