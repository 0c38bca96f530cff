/*
 * Drives the main menu: link and quit buttons, choosing one of two tracks, showing each track's
 * saved stats and starting the chosen scene. level1 or level2 stores the scene name in sahne and
 * opens that track's panel, and a tap on an object tagged Start then loads sahne. Escape closes
 * both panels and brings the main buttons back.
 */
using System;
using UnityEngine;

[Serializable]
public class menuButton : MonoBehaviour
{
    public virtual void  like ()
    {
        Application.OpenURL("https://social.example/pages/taxi-drift-game");
    }

    public virtual void  rate ()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.taxidrift");
    }

    public virtual void  moreGames ()
    {
        Application.OpenURL("https://store.example/apps/developer?id=Example+Studio");
    }

    public virtual void  quit ()
    {
        Application.Quit();
    }

    public virtual void  level1 ()
    {
        sahne = "sahne1";
        anaButtonlar.SetActive(false);
        // levelMenu needs at least two entries: index 0 is the first track's panel and index 1 the
        // second's.
        levelMenu[0].SetActive(true);
    }

    public virtual void  level2 ()
    {
        sahne = "sahne2";
        anaButtonlar.SetActive(false);
        levelMenu[1].SetActive(true);
    }

    public virtual void  Start ()
    {
        // Keys ending in 1 and 2 belong to the two tracks. bm1 and bm2 are the best money values
        // that geriSayim saves, shown rounded to whole numbers.
        HS1.text = PlayerPrefs.GetFloat("hs1").ToString();
        BD1.text = PlayerPrefs.GetFloat("bd1").ToString();
        BM1.text = string.Format("{0:0.}", PlayerPrefs.GetFloat("bm1"));
        HS2.text = PlayerPrefs.GetFloat("hs2").ToString();
        BD2.text = PlayerPrefs.GetFloat("bd2").ToString();
        BM2.text = string.Format("{0:0.}", PlayerPrefs.GetFloat("bm2"));
    }

    public virtual void  Update ()
    {
        // GetKey is true on every frame the key is held, so the panels are reset again each frame
        // with no further effect.
        if (Input.GetKey(KeyCode.Escape))
        {
            levelMenu[0].SetActive(false);
            levelMenu[1].SetActive(false);
            ustButtonlar.SetActive(true);
            anaButtonlar.SetActive(true);
        }
        if (Input.GetButtonDown("Fire1"))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The hit is stored in the hit field, and only the hit object's tag is checked.
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject.tag == "Start")
                {
                    // sahne is set by level1 or level2; before either runs it holds its inspector
                    // value.
                    Application.LoadLevel(sahne);
                    loading.SetActive(true);
                    levelMenu[0].SetActive(false);
                    levelMenu[1].SetActive(false);
                    ustButtonlar.SetActive(false);
                }
            }
        }
    }

    public string sahne;
    public GameObject anaButtonlar;
    public GameObject ustButtonlar;
    public GameObject[] levelMenu;
    public RaycastHit hit;
    public GameObject loading;
    public TextMesh HS1;
    public TextMesh BD1;
    public TextMesh BM1;
    public TextMesh HS2;
    public TextMesh BD2;
    public TextMesh BM2;
}
