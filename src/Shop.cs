/*
 * Runs a shop screen where the player reads about skills, buys them, reorders them and buys
 * one-use items, paying with experience points from PlayerManager's save data. Start shows the
 * four owned skills and copies the owned list into saveSkill before it rolls three shop slots (4
 * to 6) and one item, so that RandomSkill can leave owned skills out of the pool. Each button
 * handler writes a message into skillInfo and clears the isFin/isFinTemp flags, which Update uses
 * to hold that message for four seconds and then fade it out. ShopSkill, BuyOnceSkill and
 * StartChangeSkill record the current selection in shared fields that BuyOkSkill and UseSkill read
 * on the next tap. SaveSkillData writes the final layout back to the save.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    public UnityEngine.UI.Text skillInfo;
    public UnityEngine.UI.Button buyskill;
    public GameObject BuyFullSkill;
    public List<AudioClip> shopOkAudioClip;//0进行中，1退出购买，2购买额成功，3购买失败
    public AudioSource audioSource;
    public Button exitButton;
    public Image onceSkillImage;
    public string onceSkillText;
    public int onceSkillFee;
    public int onceSkillWhich;
    /// <summary>
    /// Copy of the saved skill ids, made in Start. RandomSkill removes each of these ids from the
    /// pool, so owned skills are not offered.
    /// </summary>
    public List<int> saveSkill=new List<int>();
    public List<Image> skillImage=new List<Image>();
    public List<GameObject> buyOkSkill=new List<GameObject>();

    private List<int> exclusiveSkillList=new List<int>();//专属技能列表
    /// <summary>
    /// Holds shop slot numbers (4 to 6), not skill ids. RandomSkill fills it and ShopSkill compares
    /// against it to add the exclusive label.
    /// </summary>
    private List<int> exclusivePositionList=new List<int>();//专属技能位置列表
    private List<int> buySkillPosition=new List<int>();
    private List<int> drawnPoolIndices=new List<int>();
    private List<int> rangeNubers;
    /// <summary>
    /// ShopSkill sets this to a shop slot, which BuyOkSkill turns into a skillExp index by
    /// subtracting 4. StartChangeSkill also sets it, and UseSkill reads it with an offset of 3. Its
    /// meaning therefore depends on which of these ran last.
    /// </summary>
    private int selectedPosition;
    private SelectSprites describe;
    private bool isFin=false;//检查描述文字是否消失
    private bool isChange=false;
    private CanvasGroup skillInfoCanvas;
    /// <summary>
    /// A handler sets this false when it shows a new message. Update reads it once to restart the
    /// timer at full opacity. A message written without clearing it keeps whatever timer is already
    /// running.
    /// </summary>
    private bool isFinTemp=true;
    /// <summary>
    /// Seconds the current message has been fully visible. The fade starts once this passes 4.
    /// </summary>
    private float hintTime;
    /// <summary>
    /// Chooses which branch BuyOkSkill runs: the rolled item when true, the selected shop skill
    /// when false.
    /// </summary>
    private bool isOnceSkill=false;
    // Start is called before the first frame update
    void Start()
    {
        audioSource= GameObject.Find("Main Camera").GetComponent<AudioSource>();
        describe=GameObject.Find("Canvas/Shop").GetComponent<SelectSprites>();
        skillInfoCanvas= skillInfo.GetComponent<CanvasGroup>();
        
        buySkillPosition.Clear();
        drawnPoolIndices.Clear();
        for(int i=0;i<4;i++)
        {
            int skillNumber=PlayerManager.Instance.saveLoad.skillPosition[i];
            describe.SelectPicText(i,skillNumber,true);
        }
        // saveSkill must be filled before RandomSkill runs, because RandomSkill strips these ids
        // from the pool.
        for(int i=0;i<PlayerManager.Instance.saveLoad.skill.Count;i++)
        {
            saveSkill.Add(PlayerManager.Instance.saveLoad.skill[i]);
        }
        RandomSkill();
        RandomOnceSkill();
    }

    // Update is called once per frame
    void Update()
    {
        // An empty message does nothing. A new one is held for four seconds, and then alpha drops
        // by one per second, so the fade takes about a second before the text is cleared.
        if(skillInfo.text.Length!=0)
        {
            if(!isFin)
            {
                // isFinTemp false means a handler has just written text. It is turned back to true
                // here so the restart happens only once per message.
                if(!isFinTemp)
                {
                    isFin=true;
                    isFinTemp=true;
                    hintTime=0;
                    skillInfoCanvas.alpha=1f;
                }
            }
            else
            {
                hintTime+=Time.deltaTime;
                if(hintTime>4f)
                {
                    skillInfoCanvas.alpha-=Time.deltaTime;
                    // CanvasGroup keeps alpha within 0 to 1, so repeated subtraction settles at
                    // exactly 0 and this equality is reached.
                    if(skillInfoCanvas.alpha==0)
                    {
                        skillInfo.text=string.Empty;
                        skillInfoCanvas.alpha=1f;
                        isFin=false;
                        hintTime=0;
                        // The buy button is hidden together with the question it confirms.
                        buyskill.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    private void RandomOnceSkill()
    {
        // First picks one of three groups, then an id inside that group. Integer Random.Range
        // excludes its upper bound, so group 0 stays 0, group 1 becomes 10 or 11, and group 2
        // becomes 20, 21 or 22. For example, id 0 has a 1 in 3 chance and id 20 has a 1 in 9
        // chance.
        int onceSkillId=Random.Range(0,3);
        switch(onceSkillId)
        {
            case 1:
                onceSkillId=Random.Range(10,12);
                break;
            case 2:
                onceSkillId=Random.Range(20,23);
                break;
        }


        switch (onceSkillId)
        {
            case 0:
                onceSkillImage.sprite=Resources.Load<Sprite>("Player/OnceSkill/ActiveOnce");
                onceSkillFee=10;
                onceSkillText="喝下这啤酒,体力将会有所回复\n行动点+1\n你要花费"+onceSkillFee+"经验值购买吗？";
                break;
            case 10:
                onceSkillImage.sprite=Resources.Load<Sprite>("Player/OnceSkill/BleedOnce");
                onceSkillFee=10;
                onceSkillText="大口的咬下这块肉,体力将会有所回复\n玩家血量+1\n你要花费"+onceSkillFee+"经验值购买吗？";
                break;
            case 11:
                onceSkillImage.sprite=Resources.Load<Sprite>("Player/OnceSkill/BleedOnce");
                onceSkillFee=20;
                onceSkillText="大口的咬下这块肉,体力将会有所回复\n玩家最大血量+1\n你要花费"+onceSkillFee+"经验值购买吗？";
                break;
            case 20:
                onceSkillImage.sprite=Resources.Load<Sprite>("Player/OnceSkill/GrassOnce");
                onceSkillFee=6;
                onceSkillText="让小店中的音乐家为你吹箫一曲\n瞬间草元素+1\n你要花费"+onceSkillFee+"经验值购买吗？";
                break;
                case 21:
                onceSkillImage.sprite=Resources.Load<Sprite>("Player/OnceSkill/FireOnce");
                onceSkillFee=6;
                onceSkillText="让小店中的音乐家为你吹箫一曲\n瞬间火元素+1\n你要花费"+onceSkillFee+"经验值购买吗？";
                break;
            case 22:
                onceSkillImage.sprite=Resources.Load<Sprite>("Player/OnceSkill/WaterOnce");
                onceSkillFee=6;
                onceSkillText="让小店中的音乐家为你吹箫一曲\n瞬间水元素+1\n你要花费"+onceSkillFee+"经验值购买吗？";
                break;
        }
        // BuyOkSkill's item branch switches on this id, so any id added here needs a matching case
        // there.
        onceSkillWhich=onceSkillId;
    }
    private void RandomSkill()
    {
        //基础技能或者是需要通过关卡方式开启的技能（通用技能）
        rangeNubers=new List<int>{1,8,11,12,13,15,17,21,22,23,27,29,31,32,33,34,35,36,37,38,39,40,41,42};
        // Exclusive skills are appended after the 24 common ids, and slot 4's tail draw below
        // depends on that order.
        switch (PlayerManager.Instance.saveLoad.playerNumber)
        {
            case 1:
                rangeNubers.Add(3);
                rangeNubers.Add(4);
                rangeNubers.Add(6);
                rangeNubers.Add(7);
                exclusiveSkillList.Add(3);//人类专属技能
                exclusiveSkillList.Add(4);
                exclusiveSkillList.Add(6);
                exclusiveSkillList.Add(7);
            break;
            case 2:
                rangeNubers.Add(14);
                rangeNubers.Add(16);
                rangeNubers.Add(18);
                rangeNubers.Add(2);
                exclusiveSkillList.Add(14);//精灵专属技能
                exclusiveSkillList.Add(16);
                exclusiveSkillList.Add(18);
                exclusiveSkillList.Add(2);
            break;
            case 3:
                rangeNubers.Add(24);
                rangeNubers.Add(25);
                rangeNubers.Add(26);
                rangeNubers.Add(28);
                exclusiveSkillList.Add(24);//妖精专属技能
                exclusiveSkillList.Add(25);
                exclusiveSkillList.Add(26);
                exclusiveSkillList.Add(28);
            break;
            case 4:
                rangeNubers.Add(43);
                rangeNubers.Add(44);
                rangeNubers.Add(45);
                rangeNubers.Add(5);
                rangeNubers.Add(18);
                exclusiveSkillList.Add(43);//作者专属技能
                exclusiveSkillList.Add(44);
                exclusiveSkillList.Add(45);
                exclusiveSkillList.Add(5);
                exclusiveSkillList.Add(18);
            break;
        }

        // The loop count comes from the save list but the ids come from saveSkill. Start copied
        // one into the other, so both have the same length.
        for(int i=0;i<PlayerManager.Instance.saveLoad.skill.Count;i++)
        {
            rangeNubers.Remove(saveSkill[i]);
        }

        // Fills shop slots 4, 5 and 6. Each draw is removed from the pool, so one visit never
        // shows the same skill twice.
        for(int i=4;i<7;i++)
        {
            if(i==4&&Random.Range(0,2)==1)
            {
                if(rangeNubers.Count!=0)
                {
                    // Draws from the last eight pool entries. For player 1 with nothing owned, the
                    // pool holds 28 ids, so the range is 20 to 27, giving ids 39, 40, 41, 42, 3,
                    // 4, 6 or 7. A pool of eight or fewer ids draws from all of them.
                    int num=Random.Range(Mathf.Max(0,rangeNubers.Count-8),rangeNubers.Count);
                    drawnPoolIndices.Add(num);
                    buySkillPosition.Add(rangeNubers[num]);
                    // Here the skill id is passed first and the slot second, the reverse of the
                    // call in Start.
                    gameObject.GetComponent<SelectSprites>().SelectPicText(rangeNubers[num],i,false);
                    for(int j=0;j<exclusiveSkillList.Count;j++)//对比并获取专属技能列表
                    {
                        if(rangeNubers[num]==exclusiveSkillList[j])
                        {
                            exclusivePositionList.Add(i);//表示该位置的技能为专属技能
                        }
                    }
                    rangeNubers.RemoveAt(num);
                    
                }
                else
                {
                    // When the pool is empty, the slot gets no skill and buySkillPosition ends up
                    // shorter than three.
                    Debug.Log("技能不足");
                }
            }
            else if (rangeNubers.Count!=0)
            {
                int num=Random.Range(0,rangeNubers.Count);
                drawnPoolIndices.Add(num);
                buySkillPosition.Add(rangeNubers[num]);
                gameObject.GetComponent<SelectSprites>().SelectPicText(rangeNubers[num],i,false);
                for(int j=0;j<exclusiveSkillList.Count;j++)//对比并获取专属技能列表
                {
                    if(rangeNubers[num]==exclusiveSkillList[j])
                    {
                        exclusivePositionList.Add(i);//表示该位置的技能为专属技能
                    }
                }
                rangeNubers.RemoveAt(num);
            }
            else
            {
                Debug.Log("技能不足");
            }
        }
    }

    /// <summary>
    /// Tap handler for an owned skill. In normal mode it shows that skill's description. After
    /// StartChangeSkill it swaps the tapped slot with the one chosen there.
    /// </summary>
    public void UseSkill(int position)
    {
        if(!isChange)
        {//对应点击技能获取描述
            buyskill.gameObject.SetActive(false);
            skillInfo.text=describe.skillDescribe[position];
            isFinTemp=false;
            isFin=false;
        }
        else
        {//进行技能位置交换
            if(PlayerManager.Instance.saveLoad.isAudioOpen)
            {
                audioSource.PlayOneShot(shopOkAudioClip[4],1f);
            }
            // The owned slot selectedPosition+3 swaps its image and its description together.
            Sprite tempSprite=skillImage[selectedPosition+3].sprite;
            string skillDescribeText=describe.skillDescribe[selectedPosition+3];
            skillImage[selectedPosition+3].sprite=skillImage[position].sprite;
            describe.skillDescribe[selectedPosition+3]=describe.skillDescribe[position];
            skillImage[position].sprite=tempSprite;
            describe.skillDescribe[position]=skillDescribeText;
            // This message does not clear isFinTemp, so it fades on the timer of the message that
            // was already showing.
            skillInfo.text="技能交换位置成功！";
            // The swap is done: the next tap on a skill describes it again.
            isChange=false;
        }
    }

    /// <summary>
    /// position is a shop slot from 4 to 6, while skillExp starts at 0, so slot 4 reads skillExp[0]
    /// for both the prompt and the later price check.
    /// </summary>
    public void ShopSkill(int position)
    {
        buyskill.gameObject.SetActive(true);
        skillInfo.text=describe.skillDescribe[position]+"\n你要花费"+describe.skillExp[position-4]+"经验值购买吗？";
        // If the slot was marked exclusive during RandomSkill, the player's label is appended to
        // the prompt.
        for(int i=0;i<exclusivePositionList.Count;i++)
        {
            if(exclusivePositionList[i]==position)
            {
                // The labels follow the heroes' races in SelectRole (hero 2 fairy, hero 3 elf);
                // RandomSkill's comments have these two swapped.
                switch (PlayerManager.Instance.saveLoad.playerNumber)
                {
                    case 1:
                        skillInfo.text+="\n（人类界专属技能）";
                    break;
                    case 2:
                        skillInfo.text+="\n（妖精界专属技能）";
                    break;
                    case 3:
                        skillInfo.text+="\n（精灵界专属技能）";
                    break;
                    case 4:
                        skillInfo.text+="\n（作者专属技能）";
                    break;
                }
            }
        }
        // Remembered so that the buy button's BuyOkSkill knows which slot and price to use.
        selectedPosition=position;
        isFinTemp=false;
        isFin=false;
        isOnceSkill=false;
    }

    /// <summary>
    /// Shows the rolled item's prompt. Setting isOnceSkill sends the next confirmation to the item
    /// branch of BuyOkSkill.
    /// </summary>
    public void BuyOnceSkill()
    {
        buyskill.gameObject.SetActive(true);
        skillInfo.text=onceSkillText;
        isFinTemp=false;
        isFin=false;
        isOnceSkill=true;
    }

    /// <summary>
    /// Enters swap mode. The next UseSkill call exchanges its slot with slot position+3 and then
    /// leaves swap mode.
    /// </summary>
    public void StartChangeSkill(int position)
    {
        skillInfo.text="技能准备交换位置，请再选择一个现有技能进行替换。";
        selectedPosition=position;
        isChange=true;
    }

    /// <summary>
    /// Handler for the buy button. Both branches compare Exp with the price before changing
    /// anything. On success they deduct the price, refresh the top bar and save straight away. On
    /// failure they only play a sound and show the required amount.
    /// </summary>
    public void BuyOkSkill()
    {
        if(!isOnceSkill)
        {
            if(PlayerManager.Instance.saveLoad.Exp>=describe.skillExp[selectedPosition-4])
            {
                buyskill.gameObject.SetActive(false);
                if(PlayerManager.Instance.saveLoad.isAudioOpen)
                {
                    audioSource.PlayOneShot(shopOkAudioClip[2],1f);
                }
                //隐藏购买的技能以及选取的技能
                buyOkSkill[0].SetActive(true);
                // Finds the first inactive owned slot among buyOkSkill 1 to 3 and copies the
                // bought skill's sprite into it. Its description goes to index i+6, so these slots
                // map to descriptions 7, 8 and 9.
                for(int i=1;i<4;i++)
                {
                    if(!buyOkSkill[i].activeSelf)
                    {
                        buyOkSkill[i].SetActive(true);
                        buyOkSkill[i].GetComponent<Image>().sprite=skillImage[selectedPosition].sprite;
                        describe.skillDescribe[i+6]=describe.skillDescribe[selectedPosition];
                        // The third bought skill fills the last free slot. The whole parent of the
                        // shop slot is then hidden and BuyFullSkill is shown, while earlier
                        // purchases hide only the bought image.
                        if(i==3)
                        {
                            skillImage[selectedPosition].transform.parent.gameObject.SetActive(false);
                            BuyFullSkill.SetActive(true);
                        }
                        else
                        {
                            skillImage[selectedPosition].gameObject.SetActive(false);
                        }
                        break;
                    }
                }
                //扣除经验//保存至存档数据
                PlayerManager.Instance.saveLoad.Exp-=describe.skillExp[selectedPosition-4];
                GameObject.Find("Canvas/Top/BgTop/Exp/ExpText").GetComponent<Text>().text=PlayerManager.Instance.saveLoad.Exp.ToString();
                // Saves at once so the spent experience is kept even if SaveSkillData never runs.
                PlayerManager.Instance.SaveByJson();
                skillInfo.text="购买此技能成功啦，谢谢惠顾。";
            }
            else
            {
                if(PlayerManager.Instance.saveLoad.isAudioOpen)
                {
                    audioSource.PlayOneShot(shopOkAudioClip[3],1f);
                }
                skillInfo.text="经验值不够："+describe.skillExp[selectedPosition-4]+"\n无法购买成功";
            }

        }
        else
        {
            if(PlayerManager.Instance.saveLoad.Exp>=onceSkillFee)
            {
                buyskill.gameObject.SetActive(false);
                if(PlayerManager.Instance.saveLoad.isAudioOpen)
                {
                    audioSource.PlayOneShot(shopOkAudioClip[2],1f);
                }
                // Hides the item image after a successful purchase. Only one item is rolled per
                // Start.
                onceSkillImage.gameObject.SetActive(false);
                //增减属性技能
                IncreaseEffect increaseEffect=GameObject.Find("Canvas/Top/BgTop").GetComponent<IncreaseEffect>();
                // Each id passes a different second argument to Evaluate (0 for id 0, 3 for 10, 2
                // for 11, and 5, 6, 7 for 20, 21, 22). All cases use the same other arguments and
                // IncreaseShow(0).
                switch (onceSkillWhich)
                {
                    case 0:
                        increaseEffect.Evaluate(0,0,true,1);
                        increaseEffect.IncreaseShow(0);
                        break;
                    case 10:
                        increaseEffect.Evaluate(0,3,true,1);
                        increaseEffect.IncreaseShow(0);
                        break;
                    case 11:
                        increaseEffect.Evaluate(0,2,true,1);
                        increaseEffect.IncreaseShow(0);
                        break;
                    case 20:
                        increaseEffect.Evaluate(0,5,true,1);
                        increaseEffect.IncreaseShow(0);
                        break;
                    case 21:
                        increaseEffect.Evaluate(0,6,true,1);
                        increaseEffect.IncreaseShow(0);
                        break;
                    case 22:
                        increaseEffect.Evaluate(0,7,true,1);
                        increaseEffect.IncreaseShow(0);
                        break;
                }

                //扣除经验//保存至存档数据
                PlayerManager.Instance.saveLoad.Exp-=onceSkillFee;
                GameObject.Find("Canvas/Top/BgTop/Exp/ExpText").GetComponent<Text>().text=PlayerManager.Instance.saveLoad.Exp.ToString();
                PlayerManager.Instance.SaveByJson();
                skillInfo.text="购买此道具成功啦，谢谢惠顾。";
            }
            else
            {
                if(PlayerManager.Instance.saveLoad.isAudioOpen)
                {
                    audioSource.PlayOneShot(shopOkAudioClip[3],1f);
                }
                skillInfo.text="经验值不够："+onceSkillFee+"\n无法购买成功";
            }
        }
        
    }
    public void SaveSkillData()//保存对应的技能Data数据
    {
        // The exit button is disabled before anything is written.
        exitButton.interactable=false;
        if(PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            audioSource.PlayOneShot(shopOkAudioClip[1],1f);
        }
        // Slots 0 to 3 are read back from their current sprites by name, so swaps made through
        // UseSkill end up in the skill list. skillPosition is then reset to 0, 1, 2, 3, because
        // the order now lives in the list itself.
        for(int i=0;i<4;i++)//存入位置
        {
            PlayerManager.Instance.saveLoad.skill[i]=describe.skillNameDictionary[skillImage[i].sprite.name];
            PlayerManager.Instance.saveLoad.skillPosition[i]=i;
        }
        // Bought skills are appended from slots 7 to 9. The loop stops at the first inactive slot,
        // so an active slot after an inactive one is not saved. BuyOkSkill fills these slots in
        // order.
        for(int i=7;i<10;i++)//没有的技能位置（添加）//三个可能的图片位置
        {
            if(skillImage[i].IsActive())
            {
                PlayerManager.Instance.saveLoad.skill.Add(describe.skillNameDictionary[skillImage[i].sprite.name]);
            }
            else
            {
                break;
            }
        }
        PlayerManager.Instance.SaveByJson();
    }
}
