/*
 * Random steps of 0.01 to 0.1 fill the bar, and each step is also its wait in seconds. Gameplay2
 * starts loading asynchronously after roughly one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI; 

public class LoadGameplay2 : MonoBehaviour
{
    [SerializeField]
    private Image _loadingImage;


    public void Start()
    {
        StartCoroutine("Load");
    }

    private IEnumerator Load()
    {
        var time = 0f;

        while (time < 1)
        {
            var delta = Random.Range(0.01f, 0.1f);
            time += delta;
            _loadingImage.fillAmount = time;

            yield return new WaitForSeconds(delta);
        }

        SceneManager.LoadSceneAsync("Gameplay2");
    }
}
