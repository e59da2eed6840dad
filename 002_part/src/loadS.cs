/*
 * Shows how much of level 4 has streamed as a rounded percentage in a GUIText, and once it is
 * fully streamed clears the text and loads level 3.
 */
using System;
using UnityEngine;

[Serializable]
public class loadS : MonoBehaviour
{
    public GUIText guiTex;

    private bool loadNow;

    private float percentageLoaded;

    public int per;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Application.GetStreamProgressForLevel(4) == 1)
        {
            guiTex.text = "100%";
            loadNow = true;
            guiTex.text = string.Empty;
        }
        else
        {
            // Progress runs from 0 to 1, so 0.456 becomes 45.6 and rounds to 46.
            percentageLoaded = Application.GetStreamProgressForLevel(4) * 100;
            per = Mathf.RoundToInt(percentageLoaded);
            guiTex.text = per.ToString() + "% completed";
        }
        if (loadNow)
        {
            Application.LoadLevel(3);
        }
    }

    public virtual void Main()
    {
    }
}
