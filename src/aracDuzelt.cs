/*
 * While this object's trigger stays on a collider tagged zemin, saniye counts down. Once it drops
 * below 0, the x, y and z of araba's rotation are zeroed and saniye goes back to 5.
 */
using UnityEngine;
[System.Serializable]
public class aracDuzelt : MonoBehaviour{
public float saniye = 5;
public GameObject araba;

public void OnTriggerStay(Collider nesne){
	if(nesne.gameObject.tag=="zemin"){
		saniye-=Time.deltaTime;
		if(saniye<0){
		Quaternion rotation=araba.transform.rotation;
		rotation.x=0;
		araba.transform.rotation=rotation;
		rotation=araba.transform.rotation;
		rotation.y=0;
		araba.transform.rotation=rotation;
		rotation=araba.transform.rotation;
		rotation.z=0;
		araba.transform.rotation=rotation;
		saniye=5;
		}
	}
}
}
