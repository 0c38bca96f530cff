/*
 * Handles one taxi fare. Staying 3 seconds in a customer's trigger picks them up. Update then
 * chooses a destination at a random distance tier and sets a time limit. Staying 3 seconds in the
 * destination's trigger pays money based on the tier and the time left, and if the limit runs out
 * first the fare is dropped unpaid. money and musteriAlindi are static, so other scripts such as
 * geriSayim share them. sure is the one dwell timer for both pickup and drop-off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class musteriAl : MonoBehaviour
{
    public virtual void  Start ()
    {
        // money is static and outlives a scene reload, so it is zeroed at the start of each round.
        money = 0;
        musteriAlindi = false;
    }

    public virtual void  OnTriggerStay ( Collider nesne  )
    {
        if (nesne.gameObject.tag == "zemin")
        {
            // saniye counts time spent touching ground. After 5 seconds the rotation quaternion's
            // x, y and z are zeroed, leaving only w, which stands for no rotation, so the car is
            // set upright and square to the world axes, and the count restarts.
            saniye -= Time.deltaTime;
            if (saniye < 0)
            {
                var rotasyon = transform.rotation;
                rotasyon.x = 0;
                transform.rotation = rotasyon;
                rotasyon = transform.rotation;
                rotasyon.y = 0;
                transform.rotation = rotasyon;
                rotasyon = transform.rotation;
                rotasyon.z = 0;
                transform.rotation = rotasyon;
                saniye = 5;
            }
        }
        if (nesne.gameObject.tag == "musteri")
        {
            if (sure < 0)
            {
                nesne.gameObject.SetActive(false);
                sure = 3;
                audio.PlayOneShot(ses[1]);
                ok.SetActive(true);
                musteriKafa.SetActive(true);
                musteriKafa.animation.CrossFade("musteri kafa");
                // Range with int bounds excludes the upper bound, so i is 0, 1 or 2, and
                // kafaTexture[i + 3] is the matching scared face.
                i = UnityEngine.Random.Range(0, 3);
                musteriKafa.renderer.material.mainTexture = kafaTexture[i];
                // Update then searches for a destination.
                mesafeOlc = true;
            }
            else
                sure -= Time.deltaTime;
        }
        if (nesne.gameObject.tag == "hedef")
        {
            if (sure < 0)
            {
                // Pay is a base amount per tier plus a bonus for each second left. For example, a
                // short fare with 10 seconds left earns 16 + 10 × 2 = 36.
                if (a == 200)
                    money = money + 16 + time * 2;
                else if (a == 450)
                    money = money + 45 + time * 3;
                else if (a == 1500)
                    money = money + 67 + time * 4;
                audio.PlayOneShot(ses[0]);
                musteriControl.musteriYarat = true;
                nesne.gameObject.SetActive(false);
                ok.SetActive(false);
                sure = 3;
                musteriAlindi = false;
                // time is set to 0, not below it, so the timeout branch in Update does not also
                // fire.
                time = 0;
                musteriKafa.animation.CrossFade("musteri kafa gidis");
                StartCoroutine(kafaKapat());
            }
            else
                sure -= Time.deltaTime;
        }
    }

    public virtual void  OnTriggerExit ( Collider nesne  )
    {
        // Leaving a trigger resets the dwell timer, so pickup and drop-off each need 3 unbroken
        // seconds.
        if (nesne.gameObject.tag == "hedef" || nesne.gameObject.tag == "musteri")
            sure = 3;
        if (nesne.gameObject.tag == "zemin")
            saniye = 5;
    }

    public virtual IEnumerator kafaKapat ()
    {
        yield return new WaitForSeconds(1);
        musteriKafa.SetActive(false);
    }

    public virtual void  Update ()
    {
        timeYazi1.text = string.Format("{0:0.}", time);
        timeYazi2.text = string.Format("{0:0.}", time);
        moneyYazi1.text = string.Format("{0:0.}", money);
        moneyYazi2.text = string.Format("{0:0.}", money);
        if (mesafeOlc)
        {
            // e is 0 to 19, so hedef needs at least 20 entries. For a, 1 gives a short fare at 50
            // to 200 units away (1 in 7), 2 or 3 a medium fare at 200 to 450 (2 in 7), and 4 to 7
            // a long fare at 450 to 1500 (4 in 7), each with its own time limit.
            e = UnityEngine.Random.Range(0, 20);
            a = UnityEngine.Random.Range(1, 8);
            if (a == 1)
            {
                a = 200;
                b = 50;
                time = 15;
            }
            else if (a == 2 || a == 3)
            {
                a = 450;
                b = 200;
                time = 35;
            }
            else if (a == 4 || a == 5 || a == 6 || a == 7)
            {
                a = 1500;
                b = 450;
                time = 60;
            }
            mesafe = Vector3.Distance(transform.position, hedef[e].transform.position);
            // If the chosen destination is outside the tier's distance band, mesafeOlc stays set
            // and the next frame rolls e, the tier and time again.
            if (mesafe < a && mesafe > b)
            {
                mesafeOlc = false;
                hedef[e].SetActive(true);
                musteriAlindi = true;
                hedefTrans = hedef[e].transform;
            }
        }
        if (musteriAlindi)
        {
            time -= Time.deltaTime;
            ok.transform.LookAt(hedefTrans);
            if (driftYakala.drift)
            {
                var s = UnityEngine.Random.Range(0, 3);
                // Comparing textures makes the scream and the scared animation play once per drift
                // instead of every frame. When the drift ends, the calm face returns.
                if (musteriKafa.renderer.material.mainTexture != kafaTexture[i + 3])
                {
                    audio.PlayOneShot(ciglik[s]);
                    musteriKafa.animation.CrossFade("musteri kafa korku");
                    musteriKafa.renderer.material.mainTexture = kafaTexture[i + 3];
                }
            }
            else
                musteriKafa.renderer.material.mainTexture = kafaTexture[i];
        }
        // time only falls while a fare is active, so it goes negative only when the limit runs
        // out, and the fare then ends unpaid.
        if (time < 0)
        {
            musteriControl.musteriYarat = true;
            hedef[e].SetActive(false);
            sure = 3;
            ok.SetActive(false);
            musteriAlindi = false;
            musteriKafa.animation.CrossFade("musteri kafa gidis");
            time = 0;
            StartCoroutine(kafaKapat());
        }
    }

    public float sure = 3;
    public GameObject musteriKafa;
    public Texture[] kafaTexture;
    public GameObject ok;
    public GameObject[] hedef;
    public Transform hedefTrans;
    public bool mesafeOlc;
    public float mesafe;
    public float time;
    [NonSerialized]
    public static bool musteriAlindi;
    public TextMesh timeYazi1;
    public TextMesh timeYazi2;
    [NonSerialized]
    public static float money;
    public TextMesh moneyYazi1;
    public TextMesh moneyYazi2;
    public int i;
    public int a;
    public int b;
    public int e;
    public AudioClip[] ciglik;
    public AudioClip[] ses;
    public float saniye = 5;
}
