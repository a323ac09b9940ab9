/*
 * Shows and runs a countdown only on the mission level that matches levelNumber. It ticks once a
 * second, and when time runs out TimeRunOut fires, which completes the mission.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Timer : MonoBehaviour {
    
    public int levelNumber;
    public Text timerText;
    public float seconds = 60f;
    public event Action TimeRunOut;
    private float residualTime;

    // Use this for initialization
    void Start () {
        timerText.gameObject.SetActive(false);
        if (StaticData.MissionLevel == levelNumber)
        {
            timerText.gameObject.SetActive(true);
            TimeRunOut += OnTimeRunOut;
            StartCountDown();
        } 
    }

    void OnTimeRunOut()
    {
        MainConroller.Instance.task_controller.CompleteMission();
    }
	
    public void StartCountDown()
    {
        residualTime = seconds;
        timerText.text = residualTime.ToString();
        // With seconds 60 this gives 60 one-second ticks. With seconds 0 or less the loop is
        // skipped and the event fires at once.
        StartCoroutine(CountDown());
        
    }

    IEnumerator CountDown()
    {
        while (residualTime > 0)
        {
            yield return new WaitForSeconds(1f);
            residualTime -= 1;
            UpdateText();
        }
        TimeRunOut();
    }

    void UpdateText()
    {
        // Overshoot below zero shows as 0, and the display is only refreshed on the next tick.
        timerText.text = Mathf.Max(0, residualTime).ToString();
    }

    public void AddTime(float amountOfTime)
    {
        // This has an effect only while CountDown is still looping; it extends the run by the
        // given seconds.
        residualTime += amountOfTime;
    }
}
