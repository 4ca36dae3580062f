using UnityEngine;

public class Lvl04_FirstPartCanExit : MonoBehaviour 
{
    int i = 0;
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public bool CanExit()
    {
        i++;
        if(i>2)
        {
            i = 0;
            return true;
        }
        return false;
    }
}
