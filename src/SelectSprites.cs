/*
 * Fills one UI slot with a skill's icon, description text and a number, picking the skill by id
 * through one large switch. SelectPicText takes either a direct id or an index into the player's
 * saved skill list on PlayerManager. It loads the icon from Resources under Player/PlayerSkill by
 * the skill's name, writes its text into skillDescribe at the slot, and records the name-to-id
 * pair in skillNameDictionary. The isSKill flag also decides where the number goes: a cost into
 * skillNumber[position] for saved skills, or a value into skillExp[position - 4] otherwise. Skills
 * with an effect that lasts across turns also append a small icon and caption to the player buff
 * lists through AddSmallSkill, and Awake must run first so skillDescribe and skillExp exist with
 * fixed lengths.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// State lives in public lists and arrays indexed by slot, and no method here clears them. A slot
/// keeps its last skill until SelectPicText writes that same slot again, and the buff lists and
/// dictionary only ever grow.
/// </summary>
public class SelectSprites : MonoBehaviour
{
    /// <summary>
    /// Text per display slot, indexed by the same position as skillImage. Awake fills ten
    /// placeholder entries: slots 0..6, and the shop's owned slots 7..9.
    /// </summary>
    public List<string> skillDescribe;
    /// <summary>
    /// SelectPicText indexes this by position without a bounds check, so the list must hold at
    /// least position + 1 Images; showing slot 7, for example, needs eight entries or the List
    /// indexer throws.
    /// </summary>
    public List<Image> skillImage = new List<Image>();
    /// <summary>
    /// Written only when isSKill is true, so with length 4 those calls must use positions 0 to 3.
    /// Each stored value equals the cost figure in that skill's description text: id 1 stores 4, id
    /// 27 stores 1.
    /// </summary>
    public int[] skillNumber = new int[4];
    /// <summary>
    /// Kept in step with playerBuffString by AddSmallSkill, so index k in both lists is the same
    /// buff. The same buff can appear more than once because nothing checks for an existing entry.
    /// </summary>
    public List<Sprite> playerBuffSprite = new List<Sprite>();
    public List<string> playerBuffString = new List<string>();
    /// <summary>
    /// Written only when isSKill is false, at index position - 4. Awake gives it three entries, so
    /// such calls need position 4, 5 or 6; position 3 would become index -1 and throw.
    /// </summary>
    public List<int> skillExp;
    /// <summary>
    /// These boss lists are filled only by AddSmallSkill with isPlayer false. SelectPicText passes
    /// true on every call, so it never adds to them.
    /// </summary>
    public List<Sprite> bossBuffSprite = new List<Sprite>();
    public List<string> bossBuffString = new List<string>();
    /// <summary>
    /// Maps the resource name of each skill shown to its id. Entries are overwritten, never
    /// removed, so the dictionary collects every distinct skill shown on this instance.
    /// </summary>
    public Dictionary<string, int> skillNameDictionary = new Dictionary<string, int>();
    /// <summary>
    /// Holds the most recently chosen resource name. The default case does not touch it, so after
    /// an unknown id it still holds the previous skill's name.
    /// </summary>
    private string skillName = "Hello";
    /// <summary>
    /// The id resolved by the latest call, kept even when the switch finds no matching case.
    /// </summary>
    int skillId;

    /// <summary>
    /// Awake replaces any Inspector values for skillDescribe and skillExp, fixing their lengths at
    /// 10 and 3 before SelectPicText can index them.
    /// </summary>
    private void Awake()
    {
        skillDescribe = new List<string>()
        {
            "0","1","2","3","4","5","6","7","8","9"
        };
        // Index 0 of this list corresponds to slot position 4, index 2 to position 6.
        skillExp = new List<int>()
        {
            1,2,3
        };
    }

    /// <summary>
    /// When isSKill is true, i indexes the saved skill list; otherwise it is the skill id itself.
    /// Position selects the slot in skillImage and skillDescribe. Example: SelectPicText(3, 5,
    /// false) treats 3 as the id for AddBramble, sets skillImage[5] and skillDescribe[5], appends
    /// the bramble buff, and stores 47 in skillExp[1].
    /// </summary>
    public void SelectPicText(int i,int position,bool isSKill)
    {
        if (isSKill)
        {
            // i must be a valid index into the saved skill list; the value read there is used as
            // the id for the switch.
            skillId = PlayerManager.Instance.saveLoad.skill[i];
        }
        else
        {
            // Without the save lookup, i passes straight through as the id.
            skillId = i;
        }
        // Handled ids are 1 to 8, 11 to 18, 21 to 29 and 31 to 45. Every case loads the icon, sets
        // the text and the dictionary entry, then writes exactly one number chosen by isSKill. Ids
        // 9, 10, 19, 20 and 30, and anything outside those ranges, fall to default.
        switch (skillId)
        {
            // Ids 1 to 8 all state their cost in grass element in the description.
            case 1:
                skillName = "PlayerHpIncrease";
                // Resources.Load returns null when no asset exists at the path, which leaves the
                // slot with no sprite rather than throwing.
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "玩家Hp+1\n消耗4草元素";
                // Set, not added, so showing the same skill again on this instance does not throw.
                skillNameDictionary[skillName] = skillId;
                // The two branches write different arrays. A non-saved call at position 6 stores
                // 45 in skillExp[2], while a saved call at position 2 stores cost 4 in
                // skillNumber[2].
                if (!isSKill) skillExp[position-4] = 45;
                else skillNumber[position] = 4;
                break;
            case 2:
                skillName = "PlayerHpIncreasePlus";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "玩家Hp+3\n消耗8草元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 51;
                else skillNumber[position] = 8;
                break;
            case 3:
                skillName = "AddBramble";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "荆棘+1,回合刷新给予数量伤害,每回合-1\n消耗3草元素";
                // Skills with a per-turn effect also add a small player buff. This runs on every
                // call, so showing AddBramble twice adds two bramble entries to both buff lists.
                AddSmallSkill(true, "bramble", "根据数量给予伤害");
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 47;
                else skillNumber[position] = 3;
                break;
            case 4:
                skillName = "AddBramblePlus";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "荆棘+2,回合刷新给予伤害,每回合-1\n消耗5草元素";
                // Reuses the bramble icon and caption, so both bramble skills produce identical
                // buff entries.
                AddSmallSkill(true, "bramble", "根据数量给予伤害");
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 51;
                else skillNumber[position] = 5;
                break;
            case 5:
                skillName = "AddPlayerHp";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "Hp获取+1,每回合按数量返回血量,每回合-1\n消耗4草元素";
                AddSmallSkill(true, "addHp", "按照数量回血");
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 51;
                else skillNumber[position] = 4;
                break;
            case 6:
                skillName = "PlayerHpDefence";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "玩家防御+1,优先抵挡扣血\n消耗3草元素";
                // Both defence skills, ids 6 and 7, append the same defence buff.
                AddSmallSkill(true, "defence", "优先抵挡扣血");
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 43;
                else skillNumber[position] = 3;
                break;
            case 7:
                skillName = "PlayerHpDefencePlus";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "玩家防御+2,优先抵挡扣血\n消耗5草元素";
                AddSmallSkill(true, "defence", "优先抵挡扣血");
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 50;
                else skillNumber[position] = 5;
                break;
            case 8:
                skillName = "BossActiveTimeAdd";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "BOSS时限增加1点(Boss时限封顶5个)\n消耗6草元素";
                // Unlike ids 3 to 7, this skill appends no buff entry.
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 47;
                else skillNumber[position] = 6;
                break;
            // Ids 11 to 18 all state their cost in fire element. Among them, only 17 and 18 append
            // a buff.
            case 11:
                skillName = "BossHpToPlayerHp";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "BossHp-1,玩家Hp+1\n消耗5火元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 46;
                else skillNumber[position] = 5;
                break;
            case 12:
                skillName = "BossHpToPlayerHpPlus";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "BossHp-2,玩家Hp+2\n消耗8火元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 51;
                else skillNumber[position] = 8;
                break;
            case 13:
                skillName = "PlayerHpToAttack";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "玩家HP-1,攻击+1\n消耗1火元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 42;
                else skillNumber[position] = 1;
                break;
            case 14:
                skillName = "PlayerHpToAttackPlus";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "玩家HP-2,攻击+3\n消耗4火元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 49;
                else skillNumber[position] = 4;
                break;
            case 15:
                skillName = "BossHpDecrease";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "BossHp-2\n消耗5火元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 44;
                else skillNumber[position] = 5;
                break;
            case 16:
                skillName = "BossHpDecreasePlus";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "BossHp-4\n消耗8火元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 50;
                else skillNumber[position] = 8;
                break;
            case 17:
                skillName = "DontDead";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "Hp降为1且有4成的概率不死,只在本回合内有效\n消耗3火元素";
                // The buff caption is shorter than the description and carries only the survival
                // chance.
                AddSmallSkill(true, "dontDead", "4成概率不死");
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 47;
                else skillNumber[position] = 3;
                break;
            case 18:
                skillName = "AddAttack";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "转换现有攻击成叠加状态,每回合按数量获取攻击\n消耗4火元素";
                AddSmallSkill(true, "addAttack", "根据数量获取攻击");
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 51;
                else skillNumber[position] = 4;
                break;
            // Ids 21 to 29 all state their cost in water element. Only id 28 among them appends a
            // buff.
            case 21:
                skillName = "CenOneRPSClick";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "点击某一地块,更换右上角建筑\n消耗3水元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 45;
                else skillNumber[position] = 3;
                break;
            case 22:
                skillName = "CenOneElementClick";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "点击某一地块,更换左下角元素\n消耗2水元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 45;
                else skillNumber[position] = 2;
                break;
            case 23:
                skillName = "CenBossAwayClick";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "点击某一地块,消除BOSS附带效果\n消耗3水元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 45;
                else skillNumber[position] = 3;
                break;
            case 24:
                skillName = "CenOneDestoryClick";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "点击某一地块,获取其地块元素\n消耗4水元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 45;
                else skillNumber[position] = 4;
                break;
            case 25:
                skillName = "CenRoundChange";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "更换周围所有地块\n消耗8水元素";
                skillNameDictionary[skillName] = skillId;
                // At 55, this is the largest skillExp value in the switch. The smallest is 40, for
                // ElementSort.
                if (!isSKill) skillExp[position - 4] = 55;
                else skillNumber[position] = 8;
                break;
            case 26:
                skillName = "CenCenChange";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "更换中间玩家地块\n消耗6水元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 51;
                else skillNumber[position] = 6;
                break;
            case 27:
                skillName = "ElementSort";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "三个元素能量槽重新排序\n消耗1水元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 40;
                else skillNumber[position] = 1;
                break;
            case 28:
                skillName = "CenElementGetDouble";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "本回合内，所有地块获取元素*2\n消耗6水元素";
                // The buff name allElement differs from the resource name CenElementGetDouble.
                // Keep both strings when renaming either one.
                AddSmallSkill(true, "allElement", "所有元素获取*2");
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 53;
                else skillNumber[position] = 6;
                break;
            case 29:
                skillName = "CenBossAllAwayClick";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "消除BOSS附带的所有效果\n消耗6水元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 50;
                else skillNumber[position] = 6;
                break;
            // Ids 31 to 45 come in groups of three, with Grass, Fire and Water suffixes in that
            // order. Each group shares one skillExp value: 42, 43, 47, 47 and 51.
            case 31:
                skillName = "ElementChangeGrass";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "增加火或水元素2-3点\n消耗3草元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 42;
                else skillNumber[position] = 3;
                break;
            case 32:
                skillName = "ElementChangeFire";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "增加草或水元素2-3点\n消耗3火元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 42;
                else skillNumber[position] = 3;
                break;
            case 33:
                skillName = "ElementChangeWater";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "增加草或火元素2-3点\n消耗3水元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 42;
                else skillNumber[position] = 3;
                break;
            case 34:
                skillName = "ElementToAttackGrass";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                // Ids 34 to 36 append no buff even though their effect lasts for the turn.
                skillDescribe[position] = "本回合内,攻击+1\n消耗4草元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 43;
                else skillNumber[position] = 4;
                break;
            case 35:
                skillName = "ElementToAttackFire";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "本回合内,攻击+1\n消耗4火元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 43;
                else skillNumber[position] = 4;
                break;
            case 36:
                skillName = "ElementToAttackWater";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "本回合内,攻击+1\n消4水元素";
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 43;
                else skillNumber[position] = 4;
                break;
            case 37:
                skillName = "CenOneGetDoubleAttackGrass";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "本回合内,攻击元素获取*2\n消耗3草元素";
                // All three CenOneGetDoubleAttack skills share the attack buff icon and caption,
                // so they stack as identical entries.
                AddSmallSkill(true, "attack", "攻击元素获取*2");
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 47;
                else skillNumber[position] = 3;
                break;
            case 38:
                skillName = "CenOneGetDoubleAttackFire";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "本回合内,攻击元素获取*2\n消耗3火元素";
                AddSmallSkill(true, "attack", "攻击元素获取*2");
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 47;
                else skillNumber[position] = 3;
                break;
            case 39:
                skillName = "CenOneGetDoubleAttackWater";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "本回合内,攻击元素获取*2\n消耗3水元素";
                AddSmallSkill(true, "attack", "攻击元素获取*2");
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 47;
                else skillNumber[position] = 3;
                break;
            case 40:
                skillName = "CenOneGetDoubleGrass";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "本回合内,火元素获取*2\n消耗3草元素";
                // In ids 40 to 42 the buff differs from the name suffix: Grass adds fire, Fire
                // adds water, and Water adds grass. Each buff matches the element its description
                // doubles.
                AddSmallSkill(true, "fire", "火元素获取*2");
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 47;
                else skillNumber[position] = 3;
                break;
            case 41:
                skillName = "CenOneGetDoubleFire";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "本回合内,水元素获取*2\n消耗3火元素";
                AddSmallSkill(true, "water", "水元素获取*2");
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 47;
                else skillNumber[position] = 3;
                break;
            case 42:
                skillName = "CenOneGetDoubleWater";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "本回合内,草元素获取*2\n消耗3水元素";
                AddSmallSkill(true, "grass", "草元素获取*2");
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 47;
                else skillNumber[position] = 3;
                break;
            case 43:
                skillName = "AddElementGrass";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "草元素获取+1,每回合按数量返回草元素,每回合-1\n消耗3草元素";
                // For ids 43 to 45, the buff follows the element in the resource name: addGrass,
                // addFire, addWater.
                AddSmallSkill(true, "addGrass", "根据数量获取草元素");
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 51;
                else skillNumber[position] = 3;
                break;
            case 44:
                skillName = "AddElementFire";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "火元素获取+1,每回合按数量返回火元素,每回合-1\n消耗3火元素";
                AddSmallSkill(true, "addFire", "根据数量获取火元素");
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 51;
                else skillNumber[position] = 3;
                break;
            case 45:
                skillName = "AddElementWater";
                skillImage[position].sprite = Resources.Load<Sprite>("Player/PlayerSkill/" + skillName);
                skillDescribe[position] = "水元素获取+1,每回合按数量返回水元素,每回合-1\n消耗3水元素";
                AddSmallSkill(true, "addWater", "根据数量获取水元素");
                skillNameDictionary[skillName] = skillId;
                if (!isSKill) skillExp[position - 4] = 51;
                else skillNumber[position] = 3;
                break;
            default:
                // An unknown id only logs. The slot's sprite, text and numbers keep their previous
                // values, and no buff or dictionary entry is added.
                Debug.Log("没有这个技能，出错啦！");
                break;
        }
    }
    /// <summary>
    /// Appends one sprite and one caption to the matching pair of lists, always together, so their
    /// indices stay aligned. It does no duplicate check, and a null sprite from a missing asset is
    /// still appended.
    /// </summary>
    public void AddSmallSkill(bool isPlayer, string spriteName, string describe)
    {
        if (isPlayer)
        {
            // Player and boss icons are looked up in separate folders, so the same spriteName
            // resolves to different paths depending on isPlayer.
            playerBuffSprite.Add(Resources.Load<Sprite>("Player/PlayerSmallSkill/" + spriteName));
            playerBuffString.Add(describe);
        }
        else
        {
            // Only callers passing false for isPlayer reach this branch.
            bossBuffSprite.Add(Resources.Load<Sprite>("Player/BossSmallSkill/" + spriteName));
            bossBuffString.Add(describe);
        }
    }
}
