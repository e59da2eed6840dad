/*
 * Every second frame saves a screenshot named sc/Screensh plus the frame count since Start plus
 * .png, for example on frames 2, 4 and 6.
 */
using System;
using UnityEngine;

[Serializable]
public class fou : MonoBehaviour
{
    public int i;
    public int count;
    public object st;

    public virtual void Start()
    {
        st = "sc/Screensh" + i + ".png";
        return;
    }

    public virtual void Update()
    {
        i++;
        if (i % 2 == 0)
        {
            st = "sc/Screensh" + i + ".png";
            Application.CaptureScreenshot((string)st);
        }
        return;
    }
}
