/*
 * Every frame moves the object named skybox-mesh, looked up once at start, to this object's x and
 * z, keeping its own height.
 */
using UnityEngine;
[System.Serializable]
public class skyboxTakip: MonoBehaviour
{
public GameObject skybox;
 public void Start(){
 	skybox=GameObject.Find("skybox-mesh");
 }
 public void Update()
 {
    Vector3 position=skybox.transform.position;
    position.z=transform.position.z;
    skybox.transform.position=position;
    position=skybox.transform.position;
    position.x=transform.position.x;
    skybox.transform.position=position;
 }
}
