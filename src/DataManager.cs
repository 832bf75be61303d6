using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene-wide singleton; instance stays null until this object's Start has run, so earlier callers
/// would see null.
/// </summary>
public class DataManager : MonoBehaviour
{
    public static DataManager instance;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
