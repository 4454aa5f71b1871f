/*
 * Jitters the camera by adding a random X and Y offset every 0.01 seconds from Shake onward. A
 * single StopShake call, after `length` seconds, cancels the repeat and sets the camera's local
 * position to zero.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class CameraShake : MonoBehaviour
{
    public Camera mainCam;

    float shakeAmount = 0;


    void Awake()
    {
        if (mainCam == null)
            mainCam = Camera.main;
    }


    public void Shake(float amt, float length)
    {
        shakeAmount = amt;
        InvokeRepeating("DoShake", 0, 0.01f);
        Invoke("StopShake", length);
    }

    void DoShake()
    {
        if (shakeAmount > 0)
        {
            Vector3 camPos = mainCam.transform.position;

            // Maps Random.value in [0,1] to [-amt, amt]. For example, amt 0.5 and a value of 0.8
            // give 0.3.
            float offsetX = Random.value * shakeAmount * 2 - shakeAmount;
            float offsetY = Random.value * shakeAmount * 2 - shakeAmount;
            camPos.x += offsetX;
            camPos.y += offsetY;

            mainCam.transform.position = camPos;
        }
    }

    void StopShake()
    {
        CancelInvoke("DoShake");
        mainCam.transform.localPosition = Vector3.zero;
    }
}
