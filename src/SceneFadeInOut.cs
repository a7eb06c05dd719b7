using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneFadeInOut : MonoBehaviour
{
    public static SceneFadeInOut Instance;
    public Material ma;
    private float radius;
    public float ChangeSpeed = 1f;

    public float waitTime = 0.8f;

    public bool isRender = true;
    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        if(ma == null)
        {
            // Only used when no material is assigned in the Inspector.
            ma = new Material(Shader.Find("MyShader/BlackScreen"));
        }
    }

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (!isRender)
        {
            Graphics.Blit(source, destination, ma);
        }
        else
        {
            // No fade: the camera image is shown as it is.
            Graphics.Blit(source, destination);
        }
    }

    public IEnumerator ChangeEffect()
    {
        // isRender is inverted: false blits through the material, true passes the camera image on.
        isRender = false;
        // Shrinks "_Radius" by ChangeSpeed per second until it drops below 0, so the opening
        // closes in about the starting radius divided by ChangeSpeed seconds, e.g. 1.5 / 1 = 1.5
        // s.
        while (ma.GetFloat("_Radius") >= 0)
        {
            
            radius = ma.GetFloat("_Radius") - ChangeSpeed * Time.deltaTime;
            
            ma.SetFloat("_Radius",radius);
            
            yield return 0;
        }

        yield return new WaitForSeconds(waitTime);
       

        // Reopens until "_Radius" passes 1.5, which leaves the material at that radius for the
        // next call.
        while (ma.GetFloat("_Radius") <= 1.5)
        {

            radius = ma.GetFloat("_Radius") + ChangeSpeed * Time.deltaTime;

            ma.SetFloat("_Radius", radius);

            
            yield return 0;
        }
        isRender = true;
        yield return 0;
    }

}
