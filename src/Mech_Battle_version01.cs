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
	// The angle starts at -45 degrees and moves 20 degrees per second, so one full circle takes 18
	// seconds.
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
	// The camera looks at the ground point under the target, so the view tilts down from 1.5 units
	// high.
	pos2.y=0;
	transform.LookAt(pos2);
	}}
}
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
[System.Serializable]
public class bord : MonoBehaviour{
	public int type;
	private Camera cam;
	public void Start(){
		cam=GameObject.FindGameObjectWithTag("MainCamera").camera;
		if (type==1){
			// A depth of 8 puts the marker 8 world units in front of the camera at the screen
			// corner.
			transform.position=cam.ScreenToWorldPoint(new Vector3(0,0,8));
		}else if(type==2){
			transform.position=cam.ScreenToWorldPoint(new Vector3(Screen.width,0,8));
		}
	}
}
[System.Serializable]
public class J_EasyButtonTemplate : MonoBehaviour{
}
[System.Serializable]
public class J_EasyJoystickTemplate : MonoBehaviour{
}
[System.Serializable]
public class J_EasyTouchTemplate : MonoBehaviour{
}
[System.Serializable]
public class aracDuzelt : MonoBehaviour{
public float saniye = 5;
public GameObject araba;

public void OnTriggerStay(Collider nesne){
	if(nesne.gameObject.tag=="zemin"){
		saniye-=Time.deltaTime;
		if(saniye<0){
		Quaternion rotation=araba.gameObject.transform.rotation;
		// Each component is zeroed and written back in turn, so after the three passes the
		// quaternion is left at (0,0,0,w) and Unity normalises that to identity; heading is
		// dropped as well as tilt.
		rotation.x=0;
		araba.gameObject.transform.rotation=rotation;
		rotation=araba.gameObject.transform.rotation;
		rotation.y=0;
		araba.gameObject.transform.rotation=rotation;
		rotation=araba.gameObject.transform.rotation;
		rotation.z=0;
		araba.gameObject.transform.rotation=rotation;
		saniye=5;
		}
	}
}
}
[System.Serializable]
public class musteriControl : MonoBehaviour{
public static bool musteriYarat;
public GameObject[] musteri;
public int maxMusteriSayisi;
public int musteriSayisi;
public int[] musteriKaydi;
public int e;
public bool musterSil;

public void Start(){
	musteriYarat=true;
}

public void LateUpdate()
{
	
	if(musteriAl.musteriAlindi==true)
	{
		if(musterSil==true){
			
			if(e>0){
			e-=1;
			musteriSayisi-=1;
			// Removal runs backwards through musteriKaydi, one pedestrian per frame, until e
			// reaches zero.
			musteri[musteriKaydi[e]].gameObject.SetActive(false);
			musteriKaydi[e]=0;
			}else{musterSil=false;}
			
		}
	}else
	{
		if(musteriYarat==true)
			{
				if(musteriSayisi<maxMusteriSayisi){
				
				// The upper bound is exclusive, so indices 0 to 86 are drawn and musteri must hold
				// at least 87 entries; duplicates are possible, so the same pedestrian can be
				// recorded twice.
				int m=Random.Range(0,87);
				
				
				musteri[m].gameObject.SetActive(true);
				// musteriKaydi needs at least maxMusteriSayisi slots, because e climbs by one for
				// each spawn.
				musteriKaydi[e]=m;
				e+=1;
				musteriSayisi+=1;
				
				}else
				{
					musteriYarat=false;
					musterSil=true;
				}
			}		
	}
	
}
}
[System.Serializable]
public class musteriOldur : MonoBehaviour
{
 public GameObject kan;
 public GameObject musteri;
 
 public void OnTriggerEnter(Collider nesne)
 {
     if(nesne.gameObject.tag=="Player")
     {
     Instantiate(kan,transform.position,transform.rotation);
     musteri.gameObject.SetActive(false);
     }
 }
}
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
