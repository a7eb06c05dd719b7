/*
 * Runs the battle board, a 3x3 grid of child tiles. The centre tile (child 4) holds a random
 * centre piece, and each outer tile holds a type piece at sibling 0, an element at sibling 1 and
 * sometimes a BossBuff at sibling 2. While isStart is false, Update raycasts taps on the tiles. An
 * outer tile that ties or beats the centre's type adds elements, fires its buff and is recycled a
 * second later. Tapping the centre ends the round: the combo is scored, and DestoryChild clears
 * and refills the grid and lets the boss attack. The level-0 tutorial is stepped through
 * BattleFristHint, and hint text fades out in Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CenterGame : MonoBehaviour
{
    public List<GameObject> prefabsCen = new List<GameObject>();
    public List<GameObject> prefabsRPS = new List<GameObject>();
    public List<GameObject> prefabsElement = new List<GameObject>();
    /// <summary>
    /// While true, board taps are ignored. It is set during round changes, hints and the settings
    /// panel.
    /// </summary>
    public bool isStart;
    [HideInInspector]
    public Boss boss;
    [HideInInspector]
    public Camera cameraMain;
    private RaycastHit hit;
    private Ray ray;
    [HideInInspector]
    public bool isClick;
    /// <summary>
    /// Supplies the boss through BossInstance. Start sets the static CheckPoint.cenGame before that
    /// call.
    /// </summary>
    private CheckPoint checkPoint = new CheckPoint();
    [HideInInspector]
    public bool[] isTotal;
    [HideInInspector]
    public int totalMethord;
    private List<int> clearedGround = new List<int>();
    /// <summary>
    /// Grid origin and spacing for spawned pieces. Column i and row j go to x = -1.2 + 1.2i and z =
    /// -1.2 + 1.3j + 0.3; for example i=2, j=0 gives (1.2, 0, -0.9).
    /// </summary>
    private float positionStart = -1.2f;
    private float positionMultipWidth = 1.2f;
    private float positionMultipHeight = 1.3f;
    public Animation showAnimation;
    public List<Animation> hitGameObjectAnimation;
    /// <summary>
    /// Index 0 is the combo in the current round, 1 is the best combo, and 2 counts how many rounds
    /// reached that best.
    /// </summary>
    public int[] doubleHit = { 0, 5, 0 };
    [HideInInspector]
    public List<GameObject> gameObjectTotal = new List<GameObject>();
    /// <summary>
    /// Element index whose gain is applied twice in GetElements. It is reset to -1 at each round
    /// end, so that no element matches.
    /// </summary>
    [HideInInspector]
    public int numerTemp = -1;
    /// <summary>
    /// Amount passed to NumerIncrease for each tap gain. It is reset to 1 at each round end.
    /// </summary>
    [HideInInspector]
    public int elementMulti = 1;
    [HideInInspector]
    public int numerBefore;
    public GameObject setGameObject;
    public CanvasGroup hintCanvasGroup;
    public Toggle audioToggle;
    public CanvasGroup hintTextCanvasGroup;
    public Button hintButton;
    public bool isHintText = true;
    /// <summary>
    /// Seconds the hint text has stayed fully visible. Once it passes hintTextArrTime, Update fades
    /// the alpha by 1.5 per second, which takes about 0.65 s from full.
    /// </summary>
    private float hintTextTime;
    private float hintTextArrTime = 1f;
    public StringBuilder hintTextSB = new StringBuilder();
    public string battleStartStringHint = string.Empty;
    [HideInInspector]
    public BattleFristHint battleFristHint;
    [HideInInspector]
    public int skillClick = -1;
    public AudioSource battleAudioSource;
    public List<AudioClip> battleAudioClip;
    private int typeDifference;
    private GameObject cenObject;
    private GameObject rps;
    private GameObject element;
    public Button SpeedButton;
    [HideInInspector]
    public bool isNumerOpen = true;
    [HideInInspector]
    public bool isStartOpen = true;
    [HideInInspector]
    public static int whichSceneToHere = 0;

    private void Start()
    {
        // LoadScene switches scenes on a later frame, so the rest of Start still runs in the
        // current scene after this block.
        if (PlayerManager.Instance.saveLoad.isFristBattle&& PlayerManager.Instance.saveLoad.isBattle)
        {
            PlayerManager.Instance.saveLoad.Level = 0;
            PlayerManager.Instance.saveLoad.isFristBattle = false;
            PlayerManager.Instance.SaveByJson();
            whichSceneToHere = 2;
            SceneManager.LoadScene("Battle");
        }
        if (whichSceneToHere==1)
        {
            HintTextShow("欢迎回来现在正式开始游戏啦！", 4f);
            whichSceneToHere = 0;
        }
        GameObject.Find("Canvas/BossBg/Set/SetImage").SetActive(true);
        if (!PlayerManager.Instance.saveLoad.isPostProcessingOpen)
        {
            GameObject.Find("Main Camera").GetComponent<UnityEngine.PostProcessing.PostProcessingBehaviour>().enabled = false;
        }
        ObjectPool.Instance.RemovePoolInstance();
        cameraMain = GameObject.Find("Main Camera").GetComponent<Camera>();
        // Set before BossInstance so that CheckPoint code can reach this board.
        CheckPoint.cenGame = this;
        boss = checkPoint.BossInstance(boss);
        // Must run before InstancePRCRound and InstancePRCCenter, which parent pieces to
        // gameObjectTotal entries.
        InstanceTotal();
        InstancePRCRound();
        InstancePRCCenter();
        AudioJudge();
        hintButton.onClick.AddListener(() => { StartCoroutine(GameFristHint(false)); });
        isTotal = new bool[2];
        // battleFristHint exists only on level 0. GetElements, GetNewInstance and SpeedButtonClick
        // use it whenever the tutorial flags or the speed button reach them.
        if (PlayerManager.Instance.saveLoad.Level==0)
        {
            battleFristHint = new BattleFristHint();
        }   
    }

    private void Update()
    {
        if (!isStart)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Tile parents are named by their grid index, so the parent's name tells which
                // tile was hit and 4 means the centre.
                ray = cameraMain.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    if (int.Parse(hit.transform.parent.name) != 4)
                    {
                        hit.transform.gameObject.GetComponent<HighLightShow>().HightLight();
                        if (!isClick)
                        {
                            // Each type is the first digit of the piece name at sibling 0. A
                            // tapped 2 against a centre 1 gives 1 (win), 1 against 3 gives -2
                            // (win), 1 against 2 gives -1 (loss), and 3 against 1 gives 2 (loss).
                            // A tile therefore wins when it is one step ahead in the cycle 1, 2,
                            // 3, and the two success branches below are identical.
                            typeDifference = int.Parse(hit.transform.parent.GetChild(0).name.Substring(0, 1)) - int.Parse(cenObject.transform.parent.GetChild(0).name.Substring(0, 1));
                            if (typeDifference == 0)
                            {
                                doubleHit[0]++;
                                ClickSuccessAudio();
                                GetElements(hit);
                                GetBuffs(hit, true);
                                hitGameObjectAnimation[int.Parse(hit.transform.parent.name)].Play();
                                StartCoroutine(DestoryGround(hit.transform.parent.name));
                            }
                            else if (typeDifference == 1 || typeDifference == -2)
                            {
                                doubleHit[0]++;
                                ClickSuccessAudio();
                                GetElements(hit);
                                GetBuffs(hit, true);
                                hitGameObjectAnimation[int.Parse(hit.transform.parent.name)].Play();
                                StartCoroutine(DestoryGround(hit.transform.parent.name));
                            }
                            else if (typeDifference == 2 || typeDifference == -1)
                            {
                                // A losing tap only shows a hint. The combo and the tile stay as
                                // they are.
                                HintTextShow("攻略本地块失败，无法获取元素", 1f);
                            }
                        }
                        else
                        {
                            // isClick means a skill is armed, so this tap applies the skill
                            // instead of scoring. The flag is cleared afterwards, so each arming
                            // lasts one tap.
                            SkillClickWay(hit.transform.gameObject);
                            isClick = false;
                        }
                    }
                    else
                    {
                        // CalculateDoubleHit reads and resets this round's combo before
                        // GetNewInstance starts the next round.
                        CalculateDoubleHit();
                        GetNewInstance();
                    }
                }
            }
        }

        // Counts up while the hint is fully visible, then fades it. At an alpha below 0.05 it
        // snaps to 0 and stops.
        if (!isHintText)
        {
            if (hintTextTime > hintTextArrTime )
            {
                if (hintTextCanvasGroup.alpha < 0.05f)
                {
                    hintTextCanvasGroup.alpha = 0;
                    isHintText = true;
                    hintTextTime = 0;
                }
                else
                {
                    hintTextCanvasGroup.alpha -= Time.deltaTime * 1.5f;
                }
            }
            else
            {
                hintTextTime += Time.deltaTime;
            }     
        }
    }

    /// <summary>
    /// Removes the green highlight that ClickGroundSkill put on the elements of the outer,
    /// non-empty tiles, then applies the armed skill to the tapped tile.
    /// </summary>
    public void SkillClickWay(GameObject ga)
    {
        for (int i = 0; i < 9; i++)
        {
            if (i!=4)
            {
                if (transform.GetChild(i).childCount!=0)
                {
                    transform.GetChild(i).GetChild(1).GetComponent<HighLightShow>().HightLightOff();
                }
            }
        }
        if (PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            battleAudioSource.PlayOneShot(battleAudioClip[12],1f);
        }
        switch (skillClick)
        {
            // Replaces the tile's type piece with a random different type. The list [0,1,2] loses
            // the current type's index, and Range(0,2) picks one of the two left; for example,
            // type "2" leaves [0,2].
            case 0:
                ga = ga.transform.parent.GetChild(0).gameObject;
                Vector3 position = ga.transform.position;
                List<int> instanceIntList;
                List<int> instanceIntListTemp = new List<int>();
                instanceIntListTemp.Add(0);
                instanceIntListTemp.Add(1);
                instanceIntListTemp.Add(2);
                instanceIntList = instanceIntListTemp;
                switch (ga.name.Substring(0,1))
                {
                    case "1": instanceIntList.RemoveAt(0);
                        break;
                    case "2": instanceIntList.RemoveAt(1);
                        break;
                    case "3": instanceIntList.RemoveAt(2);
                        break;
                }
                GameObject prefab = prefabsRPS[instanceIntList[UnityEngine.Random.Range(0, 2)]];
                GameObject newTile = ObjectPool.Instance.GetObj(prefab.name);
                if (newTile == null)
                {
                    newTile = Instantiate(prefab, position, transform.rotation);
                }
                else
                {
                    newTile.transform.position = position;
                }
                newTile.name = prefab.name;
                // The new piece takes sibling 0 so the element stays at index 1. The old piece is
                // then returned to the pool.
                newTile.transform.parent = ga.transform.parent.transform;
                newTile.transform.SetSiblingIndex(0);
                ObjectPool.Instance.RecycleObj(ga);
                break;
            // Replaces the element with a random different one of the four. Range(0,3) picks among
            // the three left.
            case 1:
                instanceIntListTemp = new List<int>();
                instanceIntListTemp.Add(0);
                instanceIntListTemp.Add(1);
                instanceIntListTemp.Add(2);
                instanceIntListTemp.Add(3);
                List<int> instanceEleListTemp = instanceIntListTemp;
                switch (ga.transform.parent.GetChild(1).name.Substring(0,1))
                {
                    case "1": instanceEleListTemp.RemoveAt(0);
                        break;
                    case "2": instanceEleListTemp.RemoveAt(1);
                        break;
                    case "3": instanceEleListTemp.RemoveAt(2);
                        break;
                    case "4": instanceEleListTemp.RemoveAt(3);
                        break;
                }
                GameObject ele = Instantiate(prefabsElement[instanceEleListTemp[UnityEngine.Random.Range(0, 3)]], ga.transform.position, transform.rotation);
                ele.transform.parent = ga.transform.parent.transform;
                ele.transform.SetSiblingIndex(1);
                // The new element was moved to index 1, which pushed the old element to index 2,
                // so index 2 is the old element here.
                ObjectPool.Instance.RecycleObj(ga.transform.parent.GetChild(2).gameObject);
                break;
            case 2:
                if (ga.transform.parent.childCount==3)
                {
                    ga.transform.parent.GetChild(2).gameObject.GetComponent<BossBuff>().DestoryAndRemove();
                }
                else
                {
                    HintTextShow("技能使用失败，因为此地块不存在BossBuff", 2f);
                }
                break;
            // Grants the tile's element again at elementMulti, without clearing the tile.
            case 3:
                int eleInt = int.Parse(ga.transform.parent.GetChild(1).name.Substring(0, 1));
                Numerical._instance.NumerIncrease(eleInt,elementMulti);
                break;
        }
    }

    public void GetBuffs(RaycastHit hit,bool isSuccess)
    {
        // A third child on a tile is its BossBuff, which takes effect on a successful tap.
        Transform trans = hit.transform.parent;
        if (trans.childCount == 3)
        {
            ((hit.transform.parent.GetChild(2)).GetComponent<BossBuff>()).BossBuffSelect();
        }
    }

    public void GetElements(RaycastHit hit)
    {
        // Tutorial count of successful taps. Reaching groundSame[0] runs NineGroundThrid the first
        // time (groundSame[2] is 0) and NineGroundFourth after that.
        if (isTotal[0])
        {
            battleFristHint.groundSame[1]++;
            if (battleFristHint.groundSame[1] == battleFristHint.groundSame[0])
            {
                if (battleFristHint.groundSame[2] == 0)
                {
                    battleFristHint.groundSame[2]++;
                    StartCoroutine(battleFristHint.NineGroundThrid());
                }
                else
                {
                    StartCoroutine(battleFristHint.NineGroundFourth());
                }
            }
        }
        if (isNumerOpen)
        {
            // The element index is the first digit of the sibling-1 element's name, and it indexes
            // numerText.
            int eleInt = int.Parse(hit.transform.parent.GetChild(1).name.Substring(0, 1)); 
            // The element before the tap, for a boss buff on the tile (BossBuff.BossBuffSelect).
            numerBefore = int.Parse(Numerical._instance.numerText[eleInt].text);
            Numerical._instance.NumerIncrease(eleInt, elementMulti);
            // When this element matches numerTemp, NumerIncrease is called a second time with the
            // same amount.
            if (numerTemp == eleInt)
            {
                Numerical._instance.NumerIncrease(eleInt, elementMulti);
            }
        }
    }

    public void CalculateDoubleHit()
    {
        // A new best counts its own round. Equalling the best increments the count. A lower
        // combo leaves both unchanged.
        if (doubleHit[0] > doubleHit[1])
        {
            doubleHit[1] = doubleHit[0];
            doubleHit[2] = 1;
        }
        else if (doubleHit[0] == doubleHit[1])
        {
            doubleHit[2]++;
        }
        // If mission row 1 is of kind 4, this round's combo is checked against its threshold
        // before the combo is reset.
        if (Numerical._instance.battleMission.levelRequire[1, 0] == 4)
        {
            if (Numerical._instance.battleMission.levelRequire[1, 1] <= doubleHit[0])
            {
                Numerical._instance.battleMission.ToggleIsOn(1);
            }
        }
        Numerical._instance.battleMission.expText.text = "最大连击次数所获经验："+boss.CalculateStep();
        doubleHit[0] = 0;
    }

    public void GetNewInstance()
    {
        // Advances the tutorial once per round end. Step 6 ends the tutorial: a normal tutorial
        // saves and returns to Start, and a forced one sets Level 1 and reloads Battle with
        // whichSceneToHere 1.
        if (isTotal[1])
        {
            if (totalMethord == 0)
            {
                StartCoroutine(battleFristHint.NineGroundFifth());
            }
            else if (totalMethord == 1)
            {
                StartCoroutine(battleFristHint.ElementFrist());
            }
            else if (totalMethord == 2)
            {
                StartCoroutine(battleFristHint.ElementSecond());
            }
            else if (totalMethord == 3)
            {
                StartCoroutine(battleFristHint.BossFrist());
            }
            else if (totalMethord == 5)
            {
                StartCoroutine(battleFristHint.BossSecond());
            }
            else if (totalMethord == 6)
            {
                isTotal[1] = false;
                if (whichSceneToHere==0)
                {
                    PlayerManager.Instance.saveLoad.isFristBattle = false;
                    PlayerManager.Instance.SaveByJson();
                    SceneManager.LoadScene("Start");
                }
                else
                {
                    whichSceneToHere = 1;
                    PlayerManager.Instance.saveLoad.Level = 1;
                    PlayerManager.Instance.SaveByJson();
                    SceneManager.LoadScene("Battle");
                }
            }
            totalMethord++;
        }
        // A nonzero value from NumerJudgeArrive(4) damages the boss by that amount, and element
        // 4's counter and slider are then zeroed.
        if (Numerical._instance.NumerJudgeArrive(4) != 0)
        {
            StartCoroutine(boss.BossHpChange(false, Numerical._instance.NumerJudgeArrive(4)));
        }
        GameObject.Find("Canvas/Skill").GetComponent<Skill>().DecreaseBuff();
        // Taps stay blocked until DestoryChild finishes. The per-round doubling and multiplier are
        // reset here.
        isStart = true;
        numerTemp = -1;
        elementMulti = 1;
        showAnimation.Play("CenOuto");
        SmallSkillUse();
        Numerical._instance.numerText[4].text = "0";
        Numerical._instance.NumerJudgeSlider(4, 0);
        StartCoroutine(DestoryChild());
    }

    /// <summary>
    /// Waits a second so the hit animation can play, then recycles the tapped tile's element and
    /// type piece. A BossBuff at index 2 stays on the tile.
    /// </summary>
    IEnumerator DestoryGround(string whichChild)
    {
        yield return new WaitForSeconds(1);
        for (int i = 0; i < transform.childCount; i++)
        {
            if (whichChild == transform.GetChild(i).name)
            {
                // The index is recorded in clearedGround before the tile objects are recycled.
                clearedGround.Add(i);
                if (transform.GetChild(i).childCount != 1)
                {
                    ObjectPool.Instance.RecycleObj(transform.GetChild(i).GetChild(1).gameObject);
                    ObjectPool.Instance.RecycleObj(transform.GetChild(i).GetChild(0).gameObject);
                }
                else
                {
                    ObjectPool.Instance.RecycleObj(transform.GetChild(i).GetChild(0).gameObject);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Clears the board a second after the round ends. Slots of 10 in bossBuffTemp mean empty; any
    /// other value names a tile whose buff is destroyed before its slot is reset to 10.
    /// </summary>
    IEnumerator DestoryChild()
    {
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < 2; i++)
        {
            if (boss.bossBuffTemp[i] != 10)
            {
                GameObject.Find("CenGame/" + boss.bossBuffTemp[i]).transform.GetChild(2).GetComponent<BossBuff>().DestoryAndRemove();
                boss.bossBuffTemp[i] = 10;
            }
        }
        // Every remaining buff gets NumberSomeRemove. Tiles with one child recycle it, and tiles
        // with more recycle the element and type piece.
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform trans = transform.GetChild(i);
            if (trans.childCount==3)
            {
                trans.GetChild(2).GetComponent<BossBuff>().NumberSomeRemove();
            }
            if (trans.childCount==1)
            {
                ObjectPool.Instance.RecycleObj(trans.GetChild(0).gameObject);
            }
            else if (trans.childCount!=0)
            {
                ObjectPool.Instance.RecycleObj(trans.GetChild(1).gameObject);
                ObjectPool.Instance.RecycleObj(trans.GetChild(0).gameObject);
            }
        }
        // Pieces are placed at world positions and then parented, so the board is reset to the
        // origin first to keep the local offsets equal to the grid positions. Raising the board to
        // y 5 afterwards carries the pieces along for CenInto.
        transform.position = new Vector3(0, 0, 0);
        InstancePRCRound();
        InstancePRCCenter();
        boss.BossAttack();
        transform.position = new Vector3(0, 5, 0);
        showAnimation.Play("CenInto");
        yield return new WaitForSeconds(1f);
        // Taps reopen only when isStartOpen allows it.
        if (isStartOpen)
        {
            isStart = false;
        }
        Numerical._instance.isNotDead = false;
    }

    /// <summary>
    /// whichGObject counts all nine cells, centre included, so it stays aligned with
    /// gameObjectTotal even though the centre cell gets nothing here.
    /// </summary>
    public void InstancePRCRound()
    {
        int whichGObject = 0;
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (i == 1 && j == 1)
                {

                }
                else
                {

                    // Random.Range with ints excludes the upper bound, so every prefab index can
                    // be drawn. A pooled object is reused when GetObj returns one, and Instantiate
                    // is used otherwise.
                    int size = UnityEngine.Random.Range(0, prefabsRPS.Count);
                    rps = ObjectPool.Instance.GetObj(prefabsRPS[size].name);
                    if (rps == null)
                    {
                        rps = Instantiate(prefabsRPS[size], new Vector3(positionStart + i * positionMultipWidth, 0, positionStart + j * positionMultipHeight + 0.3f), transform.rotation);
                    }
                    else
                    {
                        rps.transform.position = new Vector3(positionStart + i * positionMultipWidth, 0, positionStart + j * positionMultipHeight + 0.3f);
                    }
                    // The prefab name is restored (Instantiate adds a clone suffix) so that the
                    // pool lookup and the first-digit type parsing see the plain name.
                    rps.name = prefabsRPS[size].name;
                    rps.transform.parent = gameObjectTotal[whichGObject].transform;
                    rps.transform.SetSiblingIndex(0);
                    int sizeEle = UnityEngine.Random.Range(0, prefabsElement.Count);
                    element = ObjectPool.Instance.GetObj(prefabsElement[sizeEle].name);
                    if (element == null)
                    {
                        element = Instantiate(prefabsElement[sizeEle], new Vector3(positionStart + i * positionMultipWidth, 0, positionStart + j * positionMultipHeight + 0.3f), transform.rotation);
                    }
                    else
                    {
                        element.transform.position = new Vector3(positionStart + i * positionMultipWidth, 0, positionStart + j * positionMultipHeight + 0.3f);
                    }
                    element.name = prefabsElement[sizeEle].name;
                    element.transform.parent = gameObjectTotal[whichGObject].transform;
                    element.transform.SetSiblingIndex(1);
                }
                whichGObject++;
            }
        }
    }

    /// <summary>
    /// Places a random centre piece under tile 4, using the same pool-then-Instantiate path as the
    /// outer tiles.
    /// </summary>
    public void InstancePRCCenter()
    {
        int cenSize = UnityEngine.Random.Range(0, prefabsCen.Count);
        cenObject = ObjectPool.Instance.GetObj(prefabsCen[cenSize].name);
        if (cenObject == null)
        {
            cenObject = Instantiate(prefabsCen[cenSize], new Vector3(0, 0, 0.3f), transform.rotation);
        }
        else
        {
            cenObject.transform.position = new Vector3(0, 0, 0.3f);
        }
        cenObject.name = prefabsCen[cenSize].name;
        cenObject.transform.parent = gameObjectTotal[4].transform;
    }

    /// <summary>
    /// Records the first nine children in order, so each list index is the grid index used by the
    /// spawn code.
    /// </summary>
    public void InstanceTotal()
    {
        for (int i = 0; i < 9; i++)
        {
            gameObjectTotal.Add(transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Combos 1 to 8 play clips 3 to 10. Higher combos play nothing.
    /// </summary>
    public void ClickSuccessAudio()
    {
        if (PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            switch (doubleHit[0])
            {
                case 1:
                    battleAudioSource.PlayOneShot(battleAudioClip[3],1f);
                    break;
                case 2:
                    battleAudioSource.PlayOneShot(battleAudioClip[4], 1f);
                    break;
                case 3:
                    battleAudioSource.PlayOneShot(battleAudioClip[5], 1f);
                    break;
                case 4:
                    battleAudioSource.PlayOneShot(battleAudioClip[6], 1f);
                    break;
                case 5:
                    battleAudioSource.PlayOneShot(battleAudioClip[7], 1f);
                    break;
                case 6:
                    battleAudioSource.PlayOneShot(battleAudioClip[8], 1f);
                    break;
                case 7:
                    battleAudioSource.PlayOneShot(battleAudioClip[9], 1f);
                    break;
                case 8:
                    battleAudioSource.PlayOneShot(battleAudioClip[10], 1f);
                    break;
            }
        }

    }

    /// <summary>
    /// Hides the settings, blocks taps and fades the hint panel in over five frame-length steps,
    /// then snaps it to full. Taps are not reopened here.
    /// </summary>
    IEnumerator GameFristHint(bool isFrist)
    {
        setGameObject.SetActive(false);
        isStart = true;
        hintCanvasGroup.gameObject.SetActive(true);
        hintCanvasGroup.GetComponent<BattleHint>().StartValue();
        if (isFrist)
        {
            yield return new WaitForSeconds(1f);
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
        }
        for (int i = 0; i < 5; i++)
        {
            hintCanvasGroup.alpha += Time.deltaTime * 3;
            yield return new WaitForSeconds(Time.deltaTime);
        }
        hintCanvasGroup.alpha = 1;
    }

    /// <summary>
    /// Opening the panel blocks taps and closing it reopens them, with clips 0 and 1. In a forced
    /// tutorial one panel button is made non-interactable.
    /// </summary>
    public void SetButton(bool istrue)
    {
        setGameObject.SetActive(istrue);
        if (whichSceneToHere==2 && istrue)
        {
            setGameObject.transform.GetChild(3).GetChild(1).GetComponent<Button>().interactable = false;
        }
        
        if (istrue)
        {
            if (PlayerManager.Instance.saveLoad.isAudioOpen)
            {
                battleAudioSource.PlayOneShot(battleAudioClip[0], 1f);
            }
            isStart = true;
        }
        else
        {
            if (PlayerManager.Instance.saveLoad.isAudioOpen)
            {
                battleAudioSource.PlayOneShot(battleAudioClip[1], 1f);
            }
            isStart = false;
        }
    }

    /// <summary>
    /// expGetWay[0] = -1 marks a surrender for the ExpAccount scene.
    /// </summary>
    public void SurrenderButton()
    {
        PlayerManager.Instance.saveLoad.expGetWay[0] = -1;
        PlayerManager.Instance.saveLoad.isBattle = false;
        PlayerManager.Instance.SaveByJson();
        SceneManager.LoadScene("ExpAccount");
    }

    public void SuccessButton()
    {
        PlayerManager.Instance.saveLoad.isBattle = false;
        PlayerManager.Instance.saveLoad.expGetWay[0] = 1;
        // The reward scales with the level; for example, Level 3 gives 5 + 15 = 20.
        PlayerManager.Instance.saveLoad.expGetWay[1] = 5 + 5 * PlayerManager.Instance.saveLoad.Level;
        PlayerManager.Instance.saveLoad.expGetWay[2] = boss.CalculateStep();
        PlayerManager.Instance.SaveByJson();
        SceneManager.LoadScene("ExpAccount");
    }

    public void AudioPlay()
    {
        if (audioToggle.isOn)
        {
            AudioManager.Instance.AudioPlay(true);
        }
        else
        {
            AudioManager.Instance.AudioPlay(false);
        }
    }

    /// <summary>
    /// Sets the toggle from the saved audio flag.
    /// </summary>
    public void AudioJudge()
    {
        if (!PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            audioToggle.isOn = false;
        }
        else
        {
            audioToggle.isOn = true;
        }
    }

    /// <summary>
    /// The parameter shadows the field, hence this. Each call restarts the display at full alpha,
    /// replaces the text and resets the timer.
    /// </summary>
    public void HintTextShow(string textString,float hintTextArrTime)
    {
        this.hintTextArrTime = hintTextArrTime;
        hintTextCanvasGroup.alpha = 1;
        hintTextTime = 0;
        hintTextSB.Remove(0, hintTextSB.Length);
        hintTextSB.Append(textString);
        hintTextCanvasGroup.gameObject.GetComponent<Text>().text = hintTextSB.ToString();
        isHintText = false;
    }

    /// <summary>
    /// Shows a prompt and highlights the elements of the outer, non-empty tiles in green until
    /// SkillClickWay clears them.
    /// </summary>
    public void ClickGroundSkill()
    {
        HintTextShow("请选择一个地块，来触发技能", 2f);
        for (int i = 0; i < 9; i++)
        {
            if (i != 4)
            {
                if (transform.GetChild(i).childCount != 0)
                {
                    transform.GetChild(i).GetChild(1).GetComponent<HighLightShow>().HightLightAllTime(Color.green);
                }
            }
        }
    }

    /// <summary>
    /// Each positive addSkill entry applies its effect with that amount and is then passed to
    /// AddSkillDecrease. Entries 3 to 5 feed element indices 1 to 3.
    /// </summary>
    public void SmallSkillUse()
    {
        for (int i = 1; i < Numerical._instance.addSkill.Count; i++)
        {
            if (Numerical._instance.addSkill[i] > 0)
            {
                switch (i)
                {
                    case 0://回合数1
                        Numerical._instance.AddSkillDecrease(0);
                        break;
                    case 1://Boss2
                        StartCoroutine(boss.BossHpChange(false, Numerical._instance.addSkill[1]));
                        Numerical._instance.AddSkillDecrease(1);
                        break;
                    case 2://Boss1
                        StartCoroutine(boss.BossHpChange(false, Numerical._instance.addSkill[2]));
                        Numerical._instance.AddSkillDecrease(2);
                        break;
                    case 3://元素2
                        Numerical._instance.NumerIncrease(1, Numerical._instance.addSkill[3]);
                        Numerical._instance.AddSkillDecrease(3);
                        break;
                    case 4://元素3
                        Numerical._instance.NumerIncrease(2, Numerical._instance.addSkill[4]);
                        Numerical._instance.AddSkillDecrease(4);
                        break;
                    case 5://元素4
                        Numerical._instance.NumerIncrease(3, Numerical._instance.addSkill[5]);
                        Numerical._instance.AddSkillDecrease(5);
                        break;
                    case 6://玩家HP+1
                        Numerical._instance.PlayerHpIncrease(Numerical._instance.addSkill[6]);
                        Numerical._instance.AddSkillDecrease(6);
                        break;

                }
            }
        }
    }

#region
    /// <summary>
    /// Blocks taps while the timed level hints play, and stores the summary in
    /// battleStartStringHint. Only levels 3 to 8 set isStart back to false here.
    /// </summary>
    public IEnumerator BossHintBuff(int Level)
    {
        isStart = true;
        yield return new WaitForSeconds(1f);
        switch (Level)
        {
            case 3:
               battleStartStringHint = "不在Boss释放技能回合\n随机对一个地面产生\n玩家成功点击不增加元素效果,一回合有效";
                HintTextShow("现在开始加大难度,你准备好了吗？",1.5f);
                yield return new WaitForSeconds(2.2f);
                HintTextShow("不在Boss释放技能回合，随机对一个地面产生",2.7f);
                yield return new WaitForSeconds(3.2f);
                HintTextShow("玩家成功点击不增加元素效果,一回合有效", 3f);
                isStart = false;
                break;
            case 4:
                battleStartStringHint = "不在Boss释放技能回合\n随机对一个地面产生\n玩家成功点击则减少一时限效果,一回合有效";
                HintTextShow("不在Boss释放技能回合，随机对一个地面产生", 1.5f);
                yield return new WaitForSeconds(2f);
                HintTextShow("玩家成功点击则减少一时限效果,一回合有效", 2.5f);
                isStart = false;
                break;
            case 5:
                battleStartStringHint = "不在Boss释放技能回合\n随机对一个地面产生\n玩家成功点击则变为减少元素,一回合有效";
                HintTextShow("不在Boss释放技能回合，随机对一个地面产生", 1.5f);
                yield return new WaitForSeconds(2f);
                HintTextShow("玩家成功点击则变为减少元素,一回合有效", 2.5f);
                isStart = false;
                break;
            case 6:
                battleStartStringHint = "不在Boss释放技能回合\n随机对一个地面产生\n玩家成功点击则减少1点攻击,一回合有效";
                HintTextShow("不在Boss释放技能回合，随机对<color=red>2</color>个地面产生", 1.5f);
                yield return new WaitForSeconds(2f);
                HintTextShow("玩家成功点击则减少1点攻击,一回合有效", 2.5f);
                isStart = false;
                break;
            case 7:
                battleStartStringHint = "不在Boss释放技能回合\n随机对一个地面产生\n玩家成功点击BossHp+1,一回合有效";
                HintTextShow("不在Boss释放技能回合，随机对<color=red>2</color>个地面产生", 1.5f);
                yield return new WaitForSeconds(2f);
                HintTextShow("玩家成功点击BossHp+1,一回合有效", 2.5f);
                isStart = false;
                break;
            case 8:
                battleStartStringHint = "不在Boss释放技能回合\n随机对一个地面产生\n<color=red>以往出现的随机效果</color>,一回合有效";
                HintTextShow("不在Boss释放技能回合，随机对<color=red>2</color>个地面产生", 1.5f);
                yield return new WaitForSeconds(2f);
                HintTextShow("<color=red>以往出现的随机效果</color>,一回合有效", 2.5f);
                isStart = false;
                break;
        }
    }

    /// <summary>
    /// Waits for the BlackColor clip to finish before the scene change.
    /// </summary>
    public IEnumerator SwicthLevel(Animation blackAnimation)
    {
        yield return new WaitForSeconds(blackAnimation.GetClip("BlackColor").length);
        SceneManager.LoadScene("ExpAccount");
    }

    /// <summary>
    /// Recycles the buffs on outer tiles and removes each of those tile indices from
    /// boss.rangeNumberList.
    /// </summary>
    public void BossBuffAllAway()
    {
        for (int i = 0; i < 9; i++)
        {
            if (i != 4)
            {
                if (transform.GetChild(i).childCount == 3)
                {
                    ObjectPool.Instance.RecycleObj(transform.GetChild(i).GetChild(2).gameObject);
                    boss.rangeNumberList.Remove(int.Parse(transform.GetChild(i).name));
                }
            }
        }
    }
    public void BossHpDecreaseAudio()
    {
        if (PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            battleAudioSource.PlayOneShot(battleAudioClip[11], 1f);
        }
    }
#endregion

    /// <summary>
    /// Switches between 1x and 2x labels. Any other speedTextShow value leaves the button
    /// unchanged.
    /// </summary>
    public void SpeedButtonClick()
    {
        if (battleFristHint.speedTextShow==1)
        {
            SpeedButton.transform.GetChild(0).GetComponent<Text>().text = "两倍\n速度";
            battleFristHint.speedTextShow = 2;
        }else if (battleFristHint.speedTextShow == 2)
        {
            SpeedButton.transform.GetChild(0).GetComponent<Text>().text = "一倍\n速度";
            battleFristHint.speedTextShow = 1;
        }
    }
}
