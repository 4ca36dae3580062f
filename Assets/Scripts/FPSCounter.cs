using UnityEngine;

public class FPSCounter : MonoBehaviour {

	int FC;
	float time;
	float period=0.5f;
	float lastF;

	public TextMesh gt;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(time<period){
			time+=Time.deltaTime;
			FC++;
		}
		else{
			lastF=FC/time;
			gt.text=string.Empty+lastF;
			FC=0;
			time=0;
		}
	}
}
