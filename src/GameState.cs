using UnityEngine;
using System.Collections;

/// <summary>
/// Opens the level-complete or the game-over panel at the end of a ride.
/// </summary>
public class GameState : GenericSingletonClass<GameState> {

	public GameObject mainCamera;

	public GameObject levelCompletePanel;
	public GameObject gameOverPanel;

	public void LevelSuccess(float delay){
		StartCoroutine(ShowPanel(levelCompletePanel, delay));
	}

	public void GameOver(float delay){
		StartCoroutine(ShowPanel(gameOverPanel, delay));
	}

	IEnumerator ShowPanel(GameObject panel, float delay){
		yield return new WaitForSeconds(delay);
		panel.SetActive(true);
	}
}
