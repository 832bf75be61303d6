using UnityEngine;
using UnityEngine.UI;

public class Event_Trampoline : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Called from the trampoline's animation; returns the Animator to state 0 after the player's
    /// hit set it to 1.
    /// </summary>
    public void EventTrampoline()
    {
        Debug.Log("event trampoline");
        GetComponent<Animator>().SetInteger("State", 0);
    }
}
