/*
 * Start launches a coroutine that fills the bar in random steps, each step also being its wait in
 * seconds. About 1 to 1.1 seconds pass before Gameplay1 loads asynchronously.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadGameplay1 : MonoBehaviour
{
    [SerializeField]
    private Image _loadingImage;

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

        SceneManager.LoadSceneAsync("Gameplay1");
    }
}
