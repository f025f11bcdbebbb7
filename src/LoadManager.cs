/*
 * Start itself is the coroutine: the bar grows by random steps equal to each wait, and once it
 * reaches 1, after about a second, Level_Menu loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadManager : MonoBehaviour
{
    [SerializeField]
    private Image _loadingImage;


    private IEnumerator Start()
    {
        var time = 0f;

        while (time < 1)
        {
            var delta = Random.Range(0.01f, 0.1f);
            time += delta;
            _loadingImage.fillAmount = time;

            yield return new WaitForSeconds(delta);
        }

        SceneManager.LoadSceneAsync("Level_Menu");
    }
}
