/*
 * Places this object at a bottom screen corner, 8 in front of the MainCamera-tagged camera: type 1
 * goes left, type 2 right, and any other type stays put.
 */
using UnityEngine;
[System.Serializable]
public class bord : MonoBehaviour{
	public int type;
	private Camera cam;
	public void Start(){
		cam=GameObject.FindGameObjectWithTag("MainCamera").camera;
		if (type==1){
			transform.position=cam.ScreenToWorldPoint(new Vector3(0,0,8));
		}else if(type==2){
			transform.position=cam.ScreenToWorldPoint(new Vector3(Screen.width,0,8));
		}
	}
}
