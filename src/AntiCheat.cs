/*
 * Reduces the current save data on PlayerManager.Instance.saveLoad to two numbers, a count of its
 * true flags and a sum of its integer fields, and writes them through ObscuredPrefs under the keys
 * SaveBool and SaveInt. The Get methods only compute. Each Save method recomputes from the live
 * data at the moment it is called, so a stored value matches the save data only as it stood then.
 */
using CodeStage.AntiCheat.ObscuredTypes; // use it for ObscuredPrefs, ObscuredString, ObscuredInt etc.

public class AntiCheat
{
    /// <summary>
    /// Running totals are held as ObscuredInt rather than int, and each Get method resets its own
    /// total to zero before counting, so repeated calls never build on an earlier result.
    /// </summary>
    private ObscuredInt saveboolInt = 0;
    private ObscuredInt saveTotalnt = 0;
    public int GetBoolProperty()
    {
        saveboolInt = 0;
        if (PlayerManager.Instance.saveLoad.isStart)
            saveboolInt += 1;
        if (PlayerManager.Instance.saveLoad.isEvent)
            saveboolInt += 1;
        if (PlayerManager.Instance.saveLoad.isBattle)
            saveboolInt += 1;
        if (PlayerManager.Instance.saveLoad.isAccoundScene)
            saveboolInt += 1;
        if (PlayerManager.Instance.saveLoad.isAdWatch)
            saveboolInt += 1;
        if (PlayerManager.Instance.saveLoad.isEventOK)
            saveboolInt += 1;
        if (PlayerManager.Instance.saveLoad.isAdClose)
            saveboolInt += 1;
        // Each true element of isReward and talentSkill counts one, like the seven single flags
        // above; for example, isStart and isBattle true plus two true rewards gives 4.
        for (int i = 0; i < PlayerManager.Instance.saveLoad.isReward.Length; i++)
        {
            if (PlayerManager.Instance.saveLoad.isReward[i])
                saveboolInt += 1;
        }
        for (int i = 0; i < PlayerManager.Instance.saveLoad.talentSkill.Length; i++)
        {
            if (PlayerManager.Instance.saveLoad.talentSkill[i])
                saveboolInt += 1;
        }
        return saveboolInt;
    }
    public int GetIntProperty()
    {
        saveTotalnt = 0;
        // The seven scalar fields are added in one expression, then every element of skill and of
        // the four arrays below is added to that total.
        saveTotalnt += PlayerManager.Instance.saveLoad.PlayerHp + PlayerManager.Instance.saveLoad.PlayerHpMax + PlayerManager.Instance.saveLoad.Exp + PlayerManager.Instance.saveLoad.Talent + PlayerManager.Instance.saveLoad.Level + PlayerManager.Instance.saveLoad.playerNumber + PlayerManager.Instance.saveLoad.progressEvent;
        for (int i = 0; i < PlayerManager.Instance.saveLoad.skill.Count; i++)
        {
            saveTotalnt += PlayerManager.Instance.saveLoad.skill[i];
        }
        for (int i = 0; i < PlayerManager.Instance.saveLoad.expGetWay.Length; i++)
        {
            saveTotalnt += PlayerManager.Instance.saveLoad.expGetWay[i];
        }
        for (int i = 0; i < PlayerManager.Instance.saveLoad.whichEvent.Length; i++)
        {
            saveTotalnt += PlayerManager.Instance.saveLoad.whichEvent[i];
        }
        for (int i = 0; i < PlayerManager.Instance.saveLoad.whiteEvent.Length; i++)
        {
            saveTotalnt += PlayerManager.Instance.saveLoad.whiteEvent[i];
        }
        for (int i = 0; i < PlayerManager.Instance.saveLoad.inEvent.Length; i++)
        {
            saveTotalnt += PlayerManager.Instance.saveLoad.inEvent[i];
        }
        return saveTotalnt;
    }
    public void SaveBoolProperty()
    {
        ObscuredPrefs.SetInt("SaveBool", GetBoolProperty());
    }
    public void SaveIntProperty()
    {
        ObscuredPrefs.SetInt("SaveInt", GetIntProperty());
    }
}
