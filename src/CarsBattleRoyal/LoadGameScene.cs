/*
 * Loading-screen scene: after a 0.3 second pause, it loads asynchronously the scene named by the
 * LevelName preference, or GameScene if that key is unset, and fills a progress image while the
 * load runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace CarsBattleRoyal {
    public class LoadGameScene : MonoBehaviour
    {
        [SerializeField]
        private Image _loadingImage;

        private IEnumerator Start()
        {

            yield return new WaitForSeconds(0.3f);
            StartCoroutine(StartLoad());
        }

        private IEnumerator StartLoad()
        {
            var async = SceneManager.LoadSceneAsync(PlayerPrefs.GetString("LevelName", "GameScene"));
            while (!async.isDone)
            {
                _loadingImage.fillAmount = async.progress;
                yield return null;
            }
        }
    }
}
