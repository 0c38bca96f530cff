/*
 * Runs one timed round: an intro wait, a slowed 3-2-1-GO countdown, a clock in sure that ends in a
 * results screen, pause and resume on Escape, and buttons to leave or restart. Start waits for the
 * intro unless geriSayimButton has already started the countdown. animasyonBitir records that the
 * countdown has begun, and the clock only runs once it is set. When sure reaches zero, Update
 * starts Finish, which saves the best money from musteriAl.money under the scene's key in bm. Each
 * exit path sets Time.timeScale back to 1, since the countdowns and pause change it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class geriSayim : MonoBehaviour
{
    public virtual IEnumerator Start ()
    {
        // bm is the PlayerPrefs key for this track's best money; in any other scene it keeps its
        // inspector value.
        if (Application.loadedLevelName == "sahne1")
            bm = "bm1";
        if (Application.loadedLevelName == "sahne2")
            bm = "bm2";
        CarCamAround.izin = true;
        AdMob.destroyBanner();
        Time.timeScale = 1;
        // This is scaled time, so it lasts 23 seconds at the normal scale of 1. The countdown then
        // starts only if the button has not already started it.
        yield return  new WaitForSeconds(23);
        if (!animasyonBitir)
        {
            StartCoroutine(geriSayimBaslat());
            animasyonBitir = true;
        }
    }

    public virtual void  Update ()
    {
        // Escape is ignored once the results screen shows. tusBasildi makes a held key count only
        // once: it is set on the first frame the key is down and cleared only on a frame with the
        // key up.
        if (!finalObje.active)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                if (!tusBasildi)
                {
                    tusBasildi = true;
                    // This pauses when the game buttons' active flag equals this component's
                    // enabled flag, which is true while this component runs; otherwise it resumes.
                    if (OyunButtonlar.active == enabled)
                        Pause();
                    else
                        StartCoroutine(Resume());
                }
            }
            else if (tusBasildi)
                tusBasildi = false;
        }
        // Setting sure to -10 moves it out of the 0 to -5 window, so Finish starts only once.
        if (sure <= 0 && sure > -5)
        {
            sure = -10;
            StartCoroutine(Finish());
        }
        else if (sure > 0)
        {
            // The clock holds at its start value until the countdown begins.
            if (animasyonBitir)
            {
                sure -= Time.deltaTime;
                sureYazi.text = string.Format("{0:0.}", sure) + " sec";
                sureYazi2.text = string.Format("{0:0.}", sure) + " sec";
            }
            // The last-seconds warning shows only while sure is between 9 and 12.
            if (sure < 12 && sure > 9)
                Son10Saniye.SetActive(true);
            else
                Son10Saniye.SetActive(false);
        }
        // reklamAc makes the interstitial request happen once, when 5 seconds are left, ahead of
        // Finish, which displays it.
        if (sure <= 5 && reklamAc)
        {
            reklamAc = false;
            AdMob.requestInterstital("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
        }
    }

    public virtual void  geriSayimButton ()
    {
        // animasyonBitir is set here, so the check in Start after its wait skips a second
        // countdown.
        animasyonBitir = true;
        StartCoroutine(geriSayimBaslat());
    }

    public virtual IEnumerator Finish ()
    {
        // GetFloat returns 0 for a missing key, so the first positive result is saved.
        if (musteriAl.money > PlayerPrefs.GetFloat(bm))
            PlayerPrefs.SetFloat(bm, musteriAl.money);
        finalMoney.text = string.Format("{0:0.}", musteriAl.money);
        finalMoneyBest.text = string.Format("{0:0.}", PlayerPrefs.GetFloat(bm));
        // Half speed for 0.3 scaled seconds lasts about 0.6 real seconds before the HUD is swapped
        // for the results.
        Time.timeScale = 0.5F;
        yield return new WaitForSeconds(0.3F);
        Time.timeScale = 1;
        ustBar.SetActive(false);
        guiCamera.SetActive(false);
        mapCamera.SetActive(false);
        OyunButtonlar.SetActive(false);
        PauseButtonlar.SetActive(false);
        arabaSesler.SetActive(false);
        finalObje.SetActive(true);
        AdMob.displayInterstital();
    }

    public virtual IEnumerator geriSayimBaslat ()
    {
        // At a scale of 0.1, each 0.1-second wait lasts about 1 real second. So 3, 2, 1 and GO
        // come about a second apart while the game barely moves.
        Time.timeScale = 0.1F;
        animasyonCamera.SetActive(false);
        arabaCamera.SetActive(true);
        guiCamera.SetActive(true);
        mapCamera.SetActive(true);
        o.text = string.Empty;
        yield return new WaitForSeconds(0.1F);
        o.text = "3";
        audio.PlayOneShot(ses2);
        yield return new WaitForSeconds(0.1F);
        o.text = "2";
        audio.PlayOneShot(ses2);
        yield return new WaitForSeconds(0.1F);
        o.text = "1";
        audio.PlayOneShot(ses2);
        yield return new WaitForSeconds(0.1F);
        o.text = "GO";
        audio.PlayOneShot(ses1);
        Time.timeScale = 1;
        yield return new WaitForSeconds(1);
        o.text = string.Empty;
        // This keeps the screen on for the rest of the round.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public virtual void  Pause ()
    {
        ustBar.SetActive(false);
        OyunButtonlar.SetActive(false);
        PauseButtonlar.SetActive(true);
        guiCamera.SetActive(false);
        mapCamera.SetActive(false);
        arabaSesler.SetActive(false);
        // A scale of 0 also stops the clock in Update, because Time.deltaTime is then 0.
        Time.timeScale = 0;
    }

    public virtual IEnumerator Resume ()
    {
        // Before the intro ends there is no countdown to replay, so the else branch returns to
        // normal speed at once.
        if (animasyonBitir)
        {
            // The scale is raised from 0 before the waits, which would not advance at a scale of
            // 0.
            Time.timeScale = 0.1F;
            arabaSesler.SetActive(true);
            OyunButtonlar.SetActive(true);
            guiCamera.SetActive(true);
            mapCamera.SetActive(true);
            PauseButtonlar.SetActive(false);
            ustBar.SetActive(true);
            o.text = "3";
            audio.PlayOneShot(ses2);
            yield return new WaitForSeconds(0.1F);
            o.text = "2";
            audio.PlayOneShot(ses2);
            yield return new WaitForSeconds(0.1F);
            o.text = "1";
            audio.PlayOneShot(ses2);
            yield return new WaitForSeconds(0.1F);
            o.text = "go";
            audio.PlayOneShot(ses2);
            Time.timeScale = 1;
            yield return new WaitForSeconds(1);
            o.text = string.Empty;
        }
        else
        {
            arabaSesler.SetActive(true);
            OyunButtonlar.SetActive(true);
            guiCamera.SetActive(true);
            mapCamera.SetActive(true);
            PauseButtonlar.SetActive(false);
            ustBar.SetActive(true);
            Time.timeScale = 1;
        }
    }

    public virtual void  MainMenu ()
    {
        // The scale is reset first so the next scene does not open paused or slowed.
        Time.timeScale = 1;
        finalObje.SetActive(false);
        arabaSesler.SetActive(false);
        OyunButtonlar.SetActive(false);
        guiCamera.SetActive(false);
        mapCamera.SetActive(false);
        PauseButtonlar.SetActive(false);
        ustBar.SetActive(false);
        loading.SetActive(true);
        Application.LoadLevel("lobby");
    }

    public virtual void  Retry ()
    {
        Time.timeScale = 1;
        finalObje.SetActive(false);
        arabaSesler.SetActive(false);
        OyunButtonlar.SetActive(false);
        guiCamera.SetActive(false);
        mapCamera.SetActive(false);
        PauseButtonlar.SetActive(false);
        ustBar.SetActive(false);
        loading.SetActive(true);
        // This reloads the current scene by index, which restarts the round from Start.
        Application.LoadLevel(Application.loadedLevel);
    }

    public TextMesh o;
    public AudioClip ses1;
    public AudioClip ses2;
    public bool animasyonBitir;
    public GameObject animasyonCamera;
    public GameObject arabaCamera;
    public GameObject guiCamera;
    public GameObject mapCamera;
    public float sure = 120;
    public TextMesh sureYazi;
    public TextMesh sureYazi2;
    public GameObject OyunButtonlar;
    public GameObject PauseButtonlar;
    public GameObject arabaSesler;
    public GameObject ustBar;
    public GameObject finalObje;
    public GameObject Son10Saniye;
    public GameObject loading;
    public bool reklamAc = true;
    public bool tusBasildi;
    public string bm;
    public TextMesh finalMoney;
    public TextMesh finalMoneyBest;
}
