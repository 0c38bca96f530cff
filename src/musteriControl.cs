/*
 * Makes one change to the waiting customers per LateUpdate. While musteriYarat is set and no fare
 * is aboard, it shows a random one of musteri and records its index, until maxMusteriSayisi are
 * counted. It then turns to clearing, which, once musteriAl.musteriAlindi is true, hides the
 * recorded ones last first.
 */
using UnityEngine;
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
			musteri[musteriKaydi[e]].SetActive(false);
			musteriKaydi[e]=0;
			}else{musterSil=false;}
			
		}
	}else
	{
		if(musteriYarat==true)
			{
				if(musteriSayisi<maxMusteriSayisi){
				
				// A repeated index is shown and recorded again, so fewer customers than counted
				// may be visible.
				int m=Random.Range(0,87);
				
				
				musteri[m].SetActive(true);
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
