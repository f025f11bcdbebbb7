/*
 * Shows the tutorial canvas only on the first run, which it marks by setting the Tut key.
 */
using UnityEngine;
using UnityEngine.UI;


public class LoadTutorial : MonoBehaviour {
    
    public GameObject OB_Canvas_Tutorial;

    void Start()
    {
        if (!PlayerPrefs.HasKey("Tut"))
        {
            OB_Canvas_Tutorial.SetActive(true);
            PlayerPrefs.SetInt("Tut", 1);
        }
    }
}
