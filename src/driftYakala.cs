using System;
using UnityEngine;

[Serializable]
public class driftYakala : MonoBehaviour
{
    /// <summary>
    /// drift is static, so it outlives scene loads and is cleared here. musteriAl.Update reads it.
    /// </summary>
    public virtual void  Start ()
    {
        drift = false;
        sonPozisyon = transform.position;
    }

    public virtual void  Update ()
    {
        // A drift is a move since the last frame that is more than aci degrees off the way the car
        // faces. Standing still is no drift.
        var yol = transform.position - sonPozisyon;
        yol.y = 0;
        sonPozisyon = transform.position;
        var yon = transform.rotation * Vector3.forward;
        yon.y = 0;
        drift = yol.magnitude > 0 && Vector3.Angle(yol, yon) > aci;
    }

    public float aci = 30;
    public Vector3 sonPozisyon;
    [NonSerialized]
    public static bool drift;
}
