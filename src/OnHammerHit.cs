/*
 * Replaces the player's vehicle with its destruction prefab when an object named with "Vehicle"
 * hits this one, then reports a crash failure to GameManager.
 */
using UnityEngine;

public class OnHammerHit : MonoBehaviour
{

    /// <summary>
    /// Stops a second collision from repeating the swap.
    /// </summary>
    bool isDestroyed = false;

    void OnCollisionEnter(Collision col)
    {
        Debug.Log("Detected Somethings" + col.transform.name);
        if (col.transform.name.Contains("Vehicle") && !isDestroyed)
        {
            isDestroyed = true;
            GameObject obj = Instantiate(GameManager.instance._vehicleDestructors[GameData.GetVehicleNo()]);
            vehicleController vehicle = FindObjectOfType<vehicleController>();
            obj.transform.position = vehicle.transform.position;
            Destroy(vehicle.gameObject);
            GameManager.instance.LevelFailedByCrash();
        }
    }
}
