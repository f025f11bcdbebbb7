/*
 * Level picker: arrow buttons move a static index over the levels array and show only that entry.
 * OnBtnLevel shows the loading object and loads the matching Gameplay scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{

    private int maxSelectCount;
    public GameObject loading;
    public int levelOpen;
    public GameObject[] levels;

    /// <summary>
    /// Static, so the choice survives scene loads and is shared by every instance.
    /// </summary>
    public static int LevelSelect;

    private void Awake()
    {
        
    }

    // Use this for initialization
    void Start()
    {
        maxSelectCount = levels.Length - 1;
    }

    public void SelectionBtn(string direction)
    {
        if (direction == "left")
            LevelSelect--;

        else if (direction == "right")
            LevelSelect++;

        // Clamped to 0 through levels.Length-1, so pressing past either end leaves the index where
        // it was.
        if (LevelSelect < 0)
            LevelSelect = 0;

        else if (LevelSelect > maxSelectCount)
            LevelSelect = maxSelectCount;

        for (int i = 0; i < levels.Length; i++)
        {
            if (LevelSelect == i)
            {
                levels[i].SetActive(true);
            }
            else if (LevelSelect != i)
            {
                levels[i].SetActive(false);
            }
        }
        SoundManager.instance.PlayingSound("button");
    }


    // Update is called once per frame
    void Update()
    {

    }

    public void SceneChange(int SceneNo)
    {
        SoundManager.instance.PlayingSound("button");
        Application.LoadLevel(SceneNo);
        OnLoading();
    }

    public void OnBtnLevel()
    {
        Debug.Log("Button level pressed");
        OnLoading();
        SoundManager.instance.PlayingSound("button");
        // Any index of 1 or more becomes 1, so only Gameplay1 (index 0) or Gameplay2 (index 1 or
        // higher, for example 3) can load.
        if (LevelSelect >= 1)
        {
            LevelSelect = 1;
        }

        SceneManager.LoadScene("Gameplay" + (LevelSelect + 1).ToString("0"));
        Debug.Log("loading scene" + (LevelSelect + 1));
    }
    public void OnLoading()
    {
        loading.SetActive(true);
    }
}
