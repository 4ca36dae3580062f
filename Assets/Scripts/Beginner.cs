/*
 * Holding the left mouse button resets global gravity, pauses time and loads build scene 1.
 */
using System;
using UnityEngine;

[Serializable]
public class Beginner : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.GetMouseButton(0))
        {
            Physics.gravity = new Vector3(0F, -9.81F, 0F);
            // Time scale is global and is not reset by the scene load, so scene 1 starts paused.
            Time.timeScale = 0F;
            Application.LoadLevel(1);
        }
    }
}
