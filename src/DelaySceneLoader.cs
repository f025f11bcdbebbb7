/*
 * On Start, loads the scene stored in sceneName after delay seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class DelaySceneLoader : MonoBehaviour {

    public float delay;

    [SerializeField]
    [HideInInspector]
    private string sceneName = string.Empty;

    // Use this for initialization
    void Start () {

        // Time scale is reset first because WaitForSeconds uses scaled time and would never finish
        // at zero.
        Time.timeScale = 1;
        Load(delay);

	}
	
	
    public void Load()
    {
        SceneManager.LoadScene(sceneName);
    }

    public void Load(float delay)
    {
        StartCoroutine(LoadSceneCor(delay));
    }

    private IEnumerator LoadSceneCor(float delay)
    {
        // With zero delay the scene loads at once, with no wait.
        if (delay != 0) { yield return new WaitForSeconds(delay); }
        Load();
    }

    public string GetSceneName()
    {
        return sceneName;
    }
}
