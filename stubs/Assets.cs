// Stand-ins for the two outside assets: the car-physics controller (the host moves the car) and the
// minimap item, which keeps whether its icon is shown.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool engineRunning = true, canControl = true;

    public void KillOrStartEngine() => engineRunning = !engineRunning;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public bool shown = true;

    public void ShowItem() => shown = true;
    public void HideItem() => shown = false;
}
