/*
 * Tracks lives that regenerate one per recoveryTimeInSecond up to maxLifeCount, with
 * recoveryStarted marking when the current regeneration period began and DateTime.MinValue meaning
 * no timer runs. Getters first call updateLifeCount to credit elapsed periods, and changes are
 * saved to PlayerPrefs so Awake can restore both the count and the timer. onTick publishes icon
 * state and a mm:ss countdown through VarStore.
 */
using UnityEngine;
using System;

public class LifeCounter : MonoBehaviour, CrontabEventListener
{
    public int maxLifeCount;//максимальное кол-во жизней
    /// <summary>
    /// Added to lifeCount only in getIcons, changing how many lives appear without touching the
    /// real count.
    /// </summary>
    public int lifeCountDif;//разница между кол-вом жизней(показывается условно)
    public int lifeCount;//текущее кол-во жизнея
    public int recoveryTimeInSecond;

    System.DateTime recoveryStarted = System.DateTime.MinValue;

    public int getLifeCount()
    {
        updateLifeCount();
        return lifeCount;
    }

    public void setLifeCount(int newLifeCount)
    {
        updateLifeCount();
        lifeCount = newLifeCount;
        // Starts the timer when the count drops below max with none running and clears it once
        // full; a timer that is already running keeps its start, so earlier waiting still counts.
        if (lifeCount < maxLifeCount && recoveryStarted == System.DateTime.MinValue)
            recoveryStarted = System.DateTime.Now;
        else if (lifeCount >= maxLifeCount)
            recoveryStarted = System.DateTime.MinValue;
        else
            updateLifeCount();
        PlayerPrefs.SetInt("GlobalLifeCount", lifeCount);
        PlayerPrefs.SetString("GlobalLifeRecoveryStartted", recoveryStarted.ToString());
    }

    void updateLifeCount()//обновить дату восстановления жизней
    {
        // With no timer running, the time elapsed since MinValue is huge, so a count below max
        // passes this check and the timer starts now.
        if (lifeCount == maxLifeCount || (System.DateTime.Now - recoveryStarted).TotalSeconds < recoveryTimeInSecond)
            return;
        if (recoveryStarted == System.DateTime.MinValue)
            recoveryStarted = System.DateTime.Now;
        // Each full period adds one life and moves the start forward by one period. Example:
        // period 600 s, started 1500 s ago, 2 of 5 lives: two lives are added and 300 s remain
        // until the next.
        while (lifeCount < maxLifeCount)
        {
            if ((System.DateTime.Now - recoveryStarted).TotalSeconds < recoveryTimeInSecond)
                break;
            lifeCount++;
            if (lifeCount == maxLifeCount)
            {
                recoveryStarted = System.DateTime.MinValue;
                break;
            }
            else
                recoveryStarted += System.TimeSpan.FromSeconds(recoveryTimeInSecond);
        }
        PlayerPrefs.SetInt("GlobalLifeCount", lifeCount);
        PlayerPrefs.SetString("GlobalLifeRecoveryStartted", recoveryStarted.ToString());
    }

    public void setLifeDiff(int diff)
    {
        lifeCountDif = diff;
    }

    public int[] getIcons()//получить массив изображений для отображения количества жизней
    {
        int shownLifeCount = lifeCount + lifeCountDif;
        updateLifeCount();
        int[] iarr = new int[maxLifeCount];
        // Slots from the shown count up to max are 1 and the rest 0: 3 shown of 5 gives
        // {0,0,0,1,1}.
        for (int c = shownLifeCount; c < maxLifeCount; c++)
            iarr[c] = 1;
        return iarr;
    }

    public int getTimeToRecoveryInSecond()
    {
        updateLifeCount();
        // Equals the period minus the elapsed time: 300 s elapsed of 600 gives 300.
        return (int)(recoveryStarted - System.DateTime.Now).TotalSeconds + recoveryTimeInSecond;
    }

    void Awake()
    {
        if (PlayerPrefs.HasKey("GlobalLifeCount"))
        {
            lifeCount = PlayerPrefs.GetInt("GlobalLifeCount");
            if (PlayerPrefs.HasKey("GlobalLifeRecoveryStartted"))
            {
                recoveryStarted = System.DateTime.Parse(PlayerPrefs.GetString("GlobalLifeRecoveryStartted"));
            }
            else
            {
                if (lifeCount < maxLifeCount)
                {
                    recoveryStarted = System.DateTime.Now;
                    PlayerPrefs.SetString("GlobalLifeRecoveryStartted", recoveryStarted.ToString());
                }
                else
                    recoveryStarted = System.DateTime.MinValue;
            }
            updateLifeCount();
        }
        else
            recoveryStarted = System.DateTime.MinValue;
    }

    /// <summary>
    /// Starts at -1 so the first tick always publishes the icons.
    /// </summary>
    int lastLifes = -1;
    public void onTick(string name)
    {
        updateLifeCount();
        if (lifeCount != lastLifes)
        {
            VarStore.setVar("lifeCount", getIcons());
            lastLifes = lifeCount;
        }

        if (lifeCount < maxLifeCount)
        {
            int rt = getTimeToRecoveryInSecond();
            // Pads both parts to two digits: 125 s shows as "02:05".
            string min = ""+(rt / 60);
            string sec = ""+(rt % 60);
            if (min.Length == 1)
                min = "0" + min;
            if (sec.Length == 1)
                sec = "0" + sec;
            VarStore.setVar("lifeRecoveryTimeout", min+":"+sec);
        }

    }
}
