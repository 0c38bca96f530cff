/*
 * When a Player-tagged collider enters this trigger, spawns kan here and deactivates musteri.
 */
using UnityEngine;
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
     musteri.SetActive(false);
     }
 }
}
