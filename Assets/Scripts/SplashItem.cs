/*
 * Fades a UITexture in at 0.2 alpha per second, which takes 5 seconds from 0. It then fades out at
 * 1 alpha per second. Finally it hides itself and activates NextItem.
 */
using UnityEngine;

public class SplashItem : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Txtr = GetComponent<UITexture>();
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case 0:
                Txtr.alpha += Time.deltaTime * 0.2f;
                if (Txtr.alpha >= 1)
                    state++;
                break;

            case 1:

                Txtr.alpha -= Time.deltaTime;
                if (Txtr.alpha <= 0)
                {
                    OnClick();
                }
                break;
        }
    }

    /// <summary>
    /// The end of the fade uses this same handoff, so a click skips straight to the next item.
    /// </summary>
    void OnClick()
    {
        gameObject.SetActive(false);
        NextItem.SetActive(true);
    }

    public GameObject NextItem;
    UITexture Txtr;
    int state = 0;
}
