/*
 * Tags itself GameController on Awake. Each frame it checks whether level 1 has fully streamed,
 * showing loading text until then and loading level 1 once it has. CompletedRace stores the level
 * time minus 0.75 and returns to level 0. DisplayHighscore waits for a fresh key press before
 * doing the same.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class gamecontroller : MonoBehaviour
{
    private CarStatsP csP;
    private CarStats cs;
    private carStatsS csS;
    public float finishTime;
    public GUIText guiT;
    public bool loadN;
    public int skybox;
    public int lappP;

    public virtual void Awake()
    {
        gameObject.tag = "GameController";
        finishTime = 10;
    }

    public virtual void Start()
    {
        return;
    }

    public virtual void Update()
    {
        if (Application.GetStreamProgressForLevel(1) == 1)
        {
            loadN = true;
        }
        else
        {
            guiT.guiText.text = "Loading. . .";
            loadN = false;
        }
        if (loadN)
        {
            Application.LoadLevel(1);
        }
        return;
    }

    public virtual void CompletedRace()
    {
        finishTime = Time.timeSinceLevelLoad - 0.75f;
        Application.LoadLevel(0);
        return;
    }

    public virtual IEnumerator DisplayHighscore()
    {
        // The first loop waits out any key still held, so one press can't both open and leave the
        // screen.
        while (Input.anyKey) {
            yield return null;
        }
        while (!Input.anyKey) {
            yield return null;
        }
        Application.LoadLevel(0);
    }

    public virtual void Quit()
    {
        Application.Quit();
    }

    public virtual void NewGame()
    {
        Application.LoadLevel(1);
    }
}
