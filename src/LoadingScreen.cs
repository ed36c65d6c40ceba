/*
 * Loads the scene whose index is in MainM.loadscenenum in the background while showing the coin
 * and diamond balances. The coroutine waits one frame, then starts the load with activation held
 * back. Each frame it turns progress into a 0–1 fraction and slides both images from y 363 down to
 * 0. Once loading reaches 0.9 it lets the scene activate. startBtn allows activation directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LoadingScreen : MonoBehaviour
{
    public Image img1;
    public Image img2;
    public Text Ctext;
    public Text Dtext;

    private AsyncOperation ao;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(AsynchronousLoad(MainM.loadscenenum));
        Ctext.text = PlayerPrefs.GetInt("coinscore").ToString();
        Dtext.text = PlayerPrefs.GetInt("diamondscore").ToString();
    }

    private IEnumerator AsynchronousLoad(int scenetoload)
    {
        yield return null;
       
        ao = SceneManager.LoadSceneAsync(scenetoload);
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            // Loading stalls at 0.9 while activation is held, so dividing by 0.9 maps that point
            // to full. Example: 0.45 becomes 0.5, giving y = 181.5.
            float progress = Mathf.Clamp01(ao.progress / .9f);
            img1.rectTransform.localPosition = new Vector3(img1.transform.localPosition.x,363f-progress*363f, 0);
            img2.rectTransform.localPosition = new Vector3(img2.transform.localPosition.x,363f-progress*363f, 0);

            if (ao.progress >= 0.9f)
            {
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }

    public void startBtn()
    {
        // ao is set only after the coroutine's first frame, so this has nothing to act on before
        // then.
        ao.allowSceneActivation = true;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
