/*
 * Fakes a loading bar for about a second, using random steps of 0.01 to 0.1 that also set each
 * wait, then loads the scene named by the NamLev key.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadGame : MonoBehaviour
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

        SceneManager.LoadSceneAsync(PlayerPrefs.GetString("NamLev"));
    }
}
