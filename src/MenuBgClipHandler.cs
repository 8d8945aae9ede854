using UnityEngine;

/// <summary>
/// Attached for the menu background clip; both Unity callbacks are empty, so the component does
/// nothing at runtime.
/// </summary>
public class MenuBgClipHandler : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
