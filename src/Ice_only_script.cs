using UnityEngine;

/// <summary>
/// Carries no behaviour; it serves only as a component present on an object.
/// </summary>
public class Ice_only_script : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
