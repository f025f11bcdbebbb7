/*
 * Shows a loading bar that fills in random 0.01 to 0.1 steps, waiting each step's own size in
 * seconds. MainMenu loads asynchronously once the total reaches 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement; 
using UnityEngine.UI;

public class LoadMenu : MonoBehaviour
{
    [SerializeField]
    private Image _loadingImage;

    // Use this for initialization
    public void Start () {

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

        SceneManager.LoadSceneAsync("MainMenu");
    }
}
