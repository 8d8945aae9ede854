using UnityEngine;

/// <summary>
/// The player's vehicle; OnHammerHit finds it by this component.
/// </summary>
public class vehicleController : MonoBehaviour
{
}
