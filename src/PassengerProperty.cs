/*
 * Plain data holder for a passenger's reward and drop-off time.
 */
using UnityEngine;

public class PassengerProperty : MonoBehaviour
{


    public int reward;

	public int timeToDrop;


}
