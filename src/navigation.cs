using System;
using UnityEngine;

[Serializable]
public class navigation : MonoBehaviour
{
    /// <summary>
    /// Keeps this marker over the target's x and z at a fixed height. Only the target's y angle
    /// is copied, and x and z are zeroed.
    /// </summary>
    public virtual void  Update ()
    {
        var hedefZ = hedef.transform.position.z;
        var pozisyon = transform.position;
        pozisyon.z = hedefZ;
        transform.position = pozisyon;
        var hedefX = hedef.transform.position.x;
        pozisyon = transform.position;
        pozisyon.x = hedefX;
        transform.position = pozisyon;
        var yukseklik = - 3996.617F;
        pozisyon = transform.position;
        pozisyon.y = yukseklik;
        transform.position = pozisyon;
        var rotasyon = transform.eulerAngles;
        rotasyon.x = 0;
        transform.eulerAngles = rotasyon;
        rotasyon = transform.eulerAngles;
        rotasyon.z = 0;
        transform.eulerAngles = rotasyon;
        var hedefY = hedef.transform.eulerAngles.y;
        rotasyon = transform.eulerAngles;
        rotasyon.y = hedefY;
        transform.eulerAngles = rotasyon;
    }

    public GameObject hedef;
}
