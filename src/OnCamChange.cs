using UnityEngine;

public class OnCamChange : MonoBehaviour {

    cam _VehicleCam;
    public int changeTo;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// A trigger zone that switches the vehicle camera to view changeTo when anything enters it.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (!_VehicleCam)
        {
            // Looked up lazily and cached, so the search runs only on the first trigger.
            _VehicleCam = FindObjectOfType<cam>();
        }
        _VehicleCam.ChangeTo(changeTo);
    }



}
