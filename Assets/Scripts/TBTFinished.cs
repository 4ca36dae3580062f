using UnityEngine;

public class TBTFinished : MonoBehaviour 
{
    public CharacterPublics CP;
    public CharacterPublics Friend;
	// Use this for initialization
	void Start () 
    {
        if(!CP)
        {
            CP = GetComponent<CharacterPublics>();
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(CP.State == CharStt.Dead)
        {
            Friend.ApplyState();
            enabled = false;
        }
	}
    public bool CanExit()
    {
        return CP.State == CharStt.Dead;
    }
}
