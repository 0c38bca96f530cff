/*
 * Spins the object speed degrees per second, starting at a random angle.
 */
using UnityEngine;
[System.Serializable]
public class Rotate : MonoBehaviour {
	public Vector3 speed;
	public void Start(){
		transform.Rotate(speed*Random.Range(0,1.0f));
	}
	public void Update () {
		transform.Rotate(speed*Time.deltaTime);
	}
}
