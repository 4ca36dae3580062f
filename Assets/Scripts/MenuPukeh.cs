/*
 * Drives one bouncing menu piece. It keeps a shadow under it on the ground that fades as the piece
 * rises. On each collision it flips and damps the bounce, plays the sound at random pitch and
 * volume, and briefly emits a shared contact particle system.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuPukeh : MonoBehaviour {
	public GameObject ShadowObj;
	public GameObject Model;

	void Start () {
	}
	public void SetMaterial(Material Mat){
		Model.renderer.material = Mat;
	}
	

	void Update () {
		ShadowObj.transform.position = new Vector3(transform.position.x, 0.01f, transform.position.z);
		ShadowObj.transform.LookAt(new Vector3(0,-100,0));
		// Shadow alpha is 0.6 minus the height, so it reaches 0 at 0.6 units up.
		ShadowObj.renderer.material.color = new Color(ShadowObj.renderer.material.color.r, ShadowObj.renderer.material.color.g, ShadowObj.renderer.material.color.b, 0.6f - transform.position.y);
	}

	void OnCollisionEnter(Collision col){
		StartCoroutine(Act(col));
		
		rigidbody.AddForceAtPosition(-rigidbody.velocity, col.contacts[0].point);
		// Vertical velocity is reversed and halved, so -2 becomes 1.
		rigidbody.velocity = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y * -0.5f, rigidbody.velocity.z);

		audio.pitch = Random.Range(0.6f,1.3f);
		audio.volume = Random.Range(0.7f, 1f);
		audio.Play();
	}

	IEnumerator Act(Collision col) {
		// The shared emitter is found by name and emits at the first contact point for 0.1 s.
		GameObject ParticleObj = GameObject.Find("ParticleContact");
		if(ParticleObj){
		ParticleObj.transform.position = col.contacts[0].point;
		ParticleObj.particleSystem.enableEmission = true;
		
		yield return new WaitForSeconds(0.1f);
		ParticleObj.particleSystem.enableEmission = false;
		}else{
			yield return new WaitForEndOfFrame();
		}
	}
}
