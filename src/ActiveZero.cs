using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The zero-action-points panel. AllEvent shows it with isShowText = false; it fades in, then a
/// tap ends the trial as a loss and opens the results.
/// </summary>
public class ActiveZero : MonoBehaviour
{
    public bool isShowText = true;
    private CanvasGroup canvasGroup;

    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }

    private void Update()
    {
        if (!isShowText)
        {
            canvasGroup.alpha += Time.deltaTime;
            if (canvasGroup.alpha > 0.9f)
            {
                canvasGroup.alpha = 1;
                isShowText = true;
            }
        }
        else if (Input.GetMouseButtonDown(0))
        {
            //行动点为0，试炼结束
            PlayerManager.Instance.saveLoad.expGetWay[0] = 0;
            PlayerManager.Instance.saveLoad.isEvent = false;
            PlayerManager.Instance.SaveByJson();
            SceneManager.LoadScene("ExpAccount");
        }
    }
}
