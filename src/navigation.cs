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
        var pozisyon = transform.position;
        pozisyon.z = hedef.transform.position.z;
        transform.position = pozisyon;
        pozisyon = transform.position;
        pozisyon.x = hedef.transform.position.x;
        transform.position = pozisyon;
        pozisyon = transform.position;
        pozisyon.y = -3996.617F;
        transform.position = pozisyon;
        var rotasyon = transform.eulerAngles;
        rotasyon.x = 0;
        transform.eulerAngles = rotasyon;
        rotasyon = transform.eulerAngles;
        rotasyon.z = 0;
        transform.eulerAngles = rotasyon;
        rotasyon = transform.eulerAngles;
        rotasyon.y = hedef.transform.eulerAngles.y;
        transform.eulerAngles = rotasyon;
    }

    public GameObject hedef;
}
