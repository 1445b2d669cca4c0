using UnityEngine;

/// <summary>
/// A MonoBehaviour that prints 1 when it starts.
/// </summary>
public class test2 : MonoBehaviour
{

    public bool x;

    // Start is called before the first frame update
    void Start()
    {
        print(1.ToString());
    }
}
