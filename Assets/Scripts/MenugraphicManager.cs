/*
 * Measures the average frame rate every 3 seconds of unscaled time and switches menu quality.
 * Below 40 fps, pooled menu pieces get LowMat and the particle objects are hidden. Above 50 fps,
 * HighMat and the particles return. The 40–50 gap stops it from toggling every check.
 */
using UnityEngine;

public class MenugraphicManager : MonoBehaviour {
	float NexTimeToCheck;
	int FramesCount;
	float CheckPeriods = 3;

	int LastFPS;

	public Material HighMat;
	public Material LowMat;

	public GameObject[] ParticleSystems;

	public PoolManager PM;

	public static bool isHigh = true;
	// Use this for initialization
	void Start () {
		isHigh = true;
		NexTimeToCheck = Time.unscaledTime + CheckPeriods;
	}
	
	// Update is called once per frame
	void Update () {
		FramesCount++;

		if(Time.unscaledTime > NexTimeToCheck){
			// For example, 105 frames in 3 s gives 35 fps.
			LastFPS = Mathf.RoundToInt(FramesCount / CheckPeriods);
			FramesCount = 0;
			NexTimeToCheck = Time.unscaledTime + CheckPeriods;

			if(LastFPS < 40 && isHigh){
				DecreaseGraphic();
			}
			if(LastFPS > 50 && !isHigh){
				IncreaseGraphic();
			}
		}
	}

	void DecreaseGraphic(){
		isHigh = false;

		// Five pieces and five mirror copies are taken from the pool and given the material, and
		// the mirrors are deactivated in both modes.
		for(int i = 0;i <= 4;i++){
			PM.GetObject(PoolObj.MenuPookeh).GetComponent<MenuPukeh>().SetMaterial(LowMat);
			
			PookeMirror Mirror = PM.GetObject(PoolObj.MenuPookehR).GetComponent<PookeMirror>();
			Mirror.gameObject.SetActive(false);
			Mirror.SetMaterial(LowMat);
		}

		foreach(GameObject ParticleObj in ParticleSystems){
			ParticleObj.SetActive(false);
		}
	}

	void IncreaseGraphic(){
		isHigh = true;

		for(int i = 0;i <= 4;i++){
			PM.GetObject(PoolObj.MenuPookeh).GetComponent<MenuPukeh>().SetMaterial(HighMat);
			
			PookeMirror Mirror = PM.GetObject(PoolObj.MenuPookehR).GetComponent<PookeMirror>();
			Mirror.gameObject.SetActive(false);
			Mirror.SetMaterial(HighMat);
		}

		foreach(GameObject ParticleObj in ParticleSystems){
			ParticleObj.SetActive(true);
		}
	}
}
