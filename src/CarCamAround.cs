/*
 * Circles this camera around target for the level's intro, and only while the static izin is true
 * and target is set. Each frame the angle starts from -45 degrees and falls 20 degrees a second,
 * and the height eases toward 1.5. The camera heads for a point 5 back from the target along that
 * angle, closing 10 * 0.02 = a fifth of the gap in each 0.02-second frame. It then looks at the
 * ground point under the target.
 */
using UnityEngine;
[System.Serializable]
public class CarCamAround : MonoBehaviour{
	public Transform target;
	private float distance = 5f;
	private float heightDamping = 2f;
	private float rotationDamping = 3f;
	private Vector3 lastPos = Vector3.zero;
	private Vector3 currentVelocity = Vector3.zero;
	private float wantedRotationAngle;
	public float rot;
	public static bool izin;

public void LateUpdate () {
	if (izin==true){
	if (!target)
		return;
		
	lastPos = target.position;
	
	rot+=Time.deltaTime;
	// After one second rot is 1 and the angle is -65 degrees.
	wantedRotationAngle = -45-rot*20;
	
	float wantedHeight = 1.5f;
	
	float currentRotationAngle = transform.eulerAngles.y;
	float currentHeight = transform.position.y;

	currentRotationAngle = wantedRotationAngle;
	
	
	currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
	
	Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
	
	Vector3 pos = target.position;
	pos -= currentRotation * Vector3.forward * distance;
	pos.y = currentHeight;
	
	transform.position=Vector3.Lerp(transform.position,pos,Time.deltaTime*10);
	
	Vector3 pos2 = target.position;
	pos2.y=0;
	transform.LookAt(pos2);
	}}
}
