using UnityEngine.UI;

/// <summary>
/// Gameplay HUD: the parking bar that VehiclePlay fills.
/// </summary>
public class GamePlay : GenericSingletonClass<GamePlay> {

	public Image parkingProgress;
}
