/*
 * Shows the saved HP, Exp and level on a menu and starts the battle scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Role : MonoBehaviour
{
    public Text[] elementText;
    public Text levelText;
    void Start()
    {
        elementText[0].text = PlayerManager.Instance.saveLoad.PlayerHp.ToString();
        elementText[1].text = PlayerManager.Instance.saveLoad.Exp.ToString();
        levelText.text = "第" + PlayerManager.Instance.saveLoad.Level.ToString() + "关卡";
    }

    public void StartLevel()
    {
        // Loads the scene by name, so "Battle" must be in the build's scene list.
        SceneManager.LoadScene("Battle");
    }
}
