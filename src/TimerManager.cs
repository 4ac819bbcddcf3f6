/*
 * Counts accumulated time against a target: StartCountTime arms it, then each CountTime call adds
 * the elapsed time passed in. It supports one shot or a fixed number of loops, plus a pause flag
 * that freezes counting.
 */
using UnityEngine;
using ZendaRa;

public class TimerManager
{
    private float currTime;
    private float totalTime;
    private bool isRuning;
    private bool isLooping;
    private int loopTime;
    private int currLoopTime;
    private bool isPause;

    public bool IsPause
    {
        get
        {
            return isPause;
        }

        set
        {
            isPause = value;
        }
    }

    /// <summary>
    /// 开始计时
    /// </summary>
    /// <param name="time"></param>
    /// <param name="isLooping">是否循环计时</param>
    /// <param name="loopTime">循环次数</param>
    public void StartCountTime(float time, bool isLooping = false, int loopTime = 1)
    {
        totalTime = time;
        currTime = 0;
        currLoopTime = 0;
        // A loopTime below 1 only logs and leaves isRuning as it was, while the other fields are
        // still reset.
        if (loopTime > 0)
        {
            isRuning = true;
        }
        else
        {
            Debugx.Log("the loopTime can't be less than 1");
        }
        this.isLooping = isLooping;
        this.loopTime = loopTime;
    }

    /// <summary>
    ///  获取时间
    /// </summary>
    /// <param name="time"></param>
    /// <returns>是否到点</returns>
    public bool CountTime(float time)
    {

        if (isPause)
        {
            return false;
        }
        if (isRuning)
        {
            currTime += time;
            if (currTime >= totalTime)
            {
                // Overshoot is dropped: with totalTime 1 and steps of 0.6, the second call fires
                // and the next cycle starts from 0, not 0.2.
                currTime = 0;
                if (!isLooping)
                {
                    isRuning = false;
                }
                else
                {
                    // With loopTime 3 the timer returns true three times and then stops. A
                    // non-looping timer returns true once.
                    currLoopTime++;
                    if (currLoopTime >= loopTime)
                    {
                        isRuning = false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
}
