/*
 * Passes the integer parsed from this object's name to Wiki.TapStamp.
 */
using UnityEngine;

public class TapStamp : MonoBehaviour 
{
 
    int index;

    void Start()
    {
        index = int.Parse(transform.name);
    }

    public void Tap()
    {
        Wiki.Instance.TapStamp(index);
    }
	
	void Update () 
    {
	
	}
}
