/*
 * Runs several countdown timers side by side, one per entry in totalTimesToWaitInSeconds. Each
 * timer is a coroutine that lowers remainingTimesInSeconds once a second, writes HH:mm:ss to its
 * Text and can also drive a progress fill. On pause or quit, SaveParameters stores each remaining
 * time under its PlayerPrefs key, plus a wall-clock stamp under "LastDateTR". Start and resume
 * read these back, subtract the real seconds that passed, then either restart ticking or call
 * TimerDone. The arrays are parallel by index, so any index passed in must be valid for all of
 * them.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TimerTick : MonoBehaviour {
    /// <summary>
    /// Build index of the scene that shows the progress bars; -1 matches no loaded level until
    /// something assigns it.
    /// </summary>
    public static int timerScene = -1;

    public Text[] timerTexts;
    /// <summary>
    /// Seconds left per timer, parallel to totalTimesToWaitInSeconds; a value above 0 is what
    /// StopTicking and the pause logic treat as a timer still running.
    /// </summary>
    int[] remainingTimesInSeconds;
    public int[] totalTimesToWaitInSeconds;
    public string[] playerPrefsNamesForTime;
    /// <summary>
    /// Handles of the running Ticking coroutines, kept so StopTicking can stop the exact instance
    /// that StartTicking launched.
    /// </summary>
    IEnumerator[] coroutines;

    public bool fillAmountPresent;
    [HideInInspector]
    public float[] fillAmounts;

    static TimerTick instance;
    /// <summary>
    /// Finds the first TimerTick in the scene on first use and caches it; returns null if none
    /// exists.
    /// </summary>
    public static TimerTick Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType(typeof(TimerTick)) as TimerTick;
            }
            return instance;
        }
    }

    void Awake() {
        // Arrays set in the Inspector are sized here from totalTimesToWaitInSeconds; empty name
        // and text arrays are replaced with arrays of nulls of the same length so indexing stays
        // in range.
        if (totalTimesToWaitInSeconds != null) {
            coroutines = new IEnumerator[totalTimesToWaitInSeconds.Length];
            if (totalTimesToWaitInSeconds.Length > 0) {
                remainingTimesInSeconds = new int[totalTimesToWaitInSeconds.Length];
                if (playerPrefsNamesForTime.Length == 0) {
                    playerPrefsNamesForTime = new string[totalTimesToWaitInSeconds.Length];
                }
                if (timerTexts.Length == 0) {
                    timerTexts = new Text[totalTimesToWaitInSeconds.Length];
                }
                if (fillAmountPresent) {
                    fillAmounts = new float[totalTimesToWaitInSeconds.Length];
                }
            }
        }

        // Cancels the reminder scheduled on pause or quit, but only when a saved session stamp
        // exists.
        if (GlobalVariables.allowNotifications == 1 && PlayerPrefs.HasKey("LastDateTR")) {
            NotifficationsManager.CancelNotiffication(11223312);
        }
    }

    void Start() {
        Adunion4Unity.Instance.ShowBanner("2");
        Debug.Log("OKAY start");
        // Without a saved stamp, as on a first run, no timer is started here; callers must use
        // InitializeTimers and StartTicking.
        if (PlayerPrefs.HasKey("LastDateTR")) {
            Debug.Log("IMA LastDateTR, i treba da ima");
            for (int i = 0; i < totalTimesToWaitInSeconds.Length; i++) {
                int lastTime = PlayerPrefs.GetInt(playerPrefsNamesForTime[i]);
                Debug.Log(i + ": vrednost last time: " + lastTime);
                if (lastTime > 0) {
                    string paused = PlayerPrefs.GetString("LastDateTR");
                    string resumed = System.DateTime.Now.ToString();
                    // The stamp round-trips through DateTime.ToString and DateTime.Parse with the
                    // current culture. Example: 90 s saved, 30 s away, total 120 gives 60 s
                    // remaining, and ticking resumes.
                    TimeSpan difference = DateTime.Parse(resumed) - DateTime.Parse(paused);
                    Debug.Log("PAUSED TIME: " + paused + ", RESUMED TIME: " + resumed + ", DIFFERENCE in secs: " + difference.TotalSeconds + ", total time: " + totalTimesToWaitInSeconds[i]);
                    int difInSec = (int)difference.TotalSeconds;
                    // Clamping stops a clock moved backwards from adding time, since a negative
                    // gap becomes 0, and caps long absences at the total.
                    difInSec = Mathf.Clamp(difInSec, 0, totalTimesToWaitInSeconds[i]);
                    lastTime = Mathf.Clamp(lastTime, 0, totalTimesToWaitInSeconds[i]);
                    // Example: total 120 and 200 s away, so difInSec clamps to 120 and the timer
                    // counts as done.
                    if (difInSec >= totalTimesToWaitInSeconds[i]) {
                        TimerDone(i);
                        GlobalVariables.timeRewardStatus = 2;
                    } else {
                        remainingTimesInSeconds[i] = lastTime - difInSec;
                        Debug.Log("^^^^^^^^ OvDE POZVAN START TICKING U TIMER TICK START");
                        StartTicking(true, i);
                        GlobalVariables.timeRewardStatus = 1;
                    }
                } else {
                    // A stored 0, or a missing key that GetInt returns as 0, counts as finished.
                    TimerDone(i);
                    GlobalVariables.timeRewardStatus = 2;
                }
            }
        }
    }

    public void InitializeText(int index, Text text) {
        timerTexts[index] = text;
    }

    /// <summary>
    /// Replaces sizes and totals; remaining times stay 0 until ResetTimers or StartTicking(false)
    /// fills them, and fillAmounts, texts and names are not resized.
    /// </summary>
    public void InitializeTimers(int[] times) {
        remainingTimesInSeconds = new int[times.Length];
        totalTimesToWaitInSeconds = new int[times.Length];
        for (int i = 0; i < times.Length; i++) {
            totalTimesToWaitInSeconds[i] = times[i];
        }
        coroutines = new IEnumerator[totalTimesToWaitInSeconds.Length];
    }

    /// <summary>
    /// An index of -1 resets every timer to its full total.
    /// </summary>
    public void ResetTimers(int index = -1) {
        if (index == -1) {
            for (int i = 0; i < remainingTimesInSeconds.Length; i++) {
                remainingTimesInSeconds[i] = totalTimesToWaitInSeconds[i];
            }
        } else {
            remainingTimesInSeconds[index] = totalTimesToWaitInSeconds[index];
        }
    }

    /// <summary>
    /// continueTicking true keeps the current remaining times, as used after restoring; false
    /// restarts from the total and zeroes the fill. An index of -1 starts all timers.
    /// </summary>
    public void StartTicking(bool continueTicking, int index = -1) {
        if (index == -1) {
            for (int i = 0; i < totalTimesToWaitInSeconds.Length; i++) {
                if (!continueTicking) {
                    remainingTimesInSeconds[i] = totalTimesToWaitInSeconds[i];
                    if (fillAmountPresent) {
                        fillAmounts[i] = 0;
                    }
                }
                coroutines[i] = Ticking(i);
                StartCoroutine(coroutines[i]);
            }
        } else {
            if (!continueTicking) {
                remainingTimesInSeconds[index] = totalTimesToWaitInSeconds[index];
                if (fillAmountPresent) {
                    fillAmounts[index] = 0;
                }
            }
            coroutines[index] = Ticking(index);
            StartCoroutine(coroutines[index]);
        }
    }

    /// <summary>
    /// Starts a separate countdown that is not stored in the arrays; when it ends, the Text's
    /// grandparent is hidden.
    /// </summary>
    public void StartTicking(int remainingTimeInSeconds, Text timer) {
        StartCoroutine(Ticking(remainingTimeInSeconds, timer));
    }

    /// <summary>
    /// Only timers with time left are stopped, because those at 0 have already run their coroutine
    /// to the end.
    /// </summary>
    public void StopTicking(int index = -1) {
        if (index == -1) {
            for (int i = 0; i < coroutines.Length; i++) {
                if (remainingTimesInSeconds[i] > 0) {
                    StopCoroutine(coroutines[i]);
                }
            }
        } else {
            if (remainingTimesInSeconds[index] > 0) {
                StopCoroutine(coroutines[index]);
            }
        }
    }

    /// <summary>
    /// Hours, minutes and seconds are derived once, then decremented alongside the total. Example:
    /// 3725 s gives 1 h, 62 - 60 = 2 min and 5 s.
    /// </summary>
    public IEnumerator Ticking(int index) {
        if (remainingTimesInSeconds[index] > 0) {
            DateTime time = new DateTime();
            int hours = remainingTimesInSeconds[index] / 3600;
            int minutes = (remainingTimesInSeconds[index] / 60 - hours * 60);
            int seconds = remainingTimesInSeconds[index] % 60;
            Debug.Log("HOURS : " + hours + ", MINUTES: " + minutes + ", SECONDS: " + seconds);
            string timerString = string.Empty;
            Image progress = null;
            // The progress bar is looked up as "ProgressBar" under the Text's grandparent.
            if (fillAmountPresent && Application.loadedLevel == timerScene) {
                progress = timerTexts[index].transform.parent.parent.Find("ProgressBar").GetComponent<Image>();
            }
            while (remainingTimesInSeconds[index] > 0) {
                // The H:M:S string is parsed as a time of day and reformatted with two-digit
                // fields, so "1:2:5" is shown as "01:02:05".
                timerString = hours.ToString() + ":" + minutes.ToString() + ":" + seconds.ToString();
                time = DateTime.Parse(timerString);
                if (timerTexts[index] != null) {
                    timerTexts[index].text = time.ToString("HH:mm:ss");
                }

                if (fillAmountPresent) {
                    // Example: 30 of 120 seconds remaining gives 1 - 0.25 = 0.75.
                    fillAmounts[index] = 1 - remainingTimesInSeconds[index] / (float)totalTimesToWaitInSeconds[index];
                    if (Application.loadedLevel == timerScene) {
                        if (progress == null) {
                            progress = timerTexts[index].transform.parent.parent.Find("ProgressBar").GetComponent<Image>();
                        }
                        progress.fillAmount = fillAmounts[index];
                    }
                }

                // The display is drawn before the wait, so the last value shown is 00:00:01; the
                // count reaches 0 after the final wait and the loop exits.
                yield return new WaitForSeconds(1f);
                seconds = seconds - 1;
                remainingTimesInSeconds[index]--;
                // Borrowing: when seconds drop below 0 a minute is taken, and when minutes drop
                // below 0 an hour is taken.
                if (seconds < 0) {
                    seconds = 59;
                    minutes--;
                }
                if (minutes < 0) {
                    minutes = 59;
                    hours--;
                }
            }
            if (fillAmountPresent && Application.loadedLevel == timerScene) {
                progress.fillAmount = 1;
            }
        } else {
            // Already at 0: waits one frame, then still reports the timer done.
            yield return null;
        }
        TimerDone(index);
    }

    /// <summary>
    /// Unlike the indexed version, the text is written after each wait, so the starting value is
    /// never shown and the last value shown is 00:00:00.
    /// </summary>
    public IEnumerator Ticking(int remainingTimeInSeconds, Text timer) {
        DateTime time = new DateTime();
        // Same split as the indexed overload, done with modulo: 3725 / 60 = 62 and 62 % 60 = 2
        // minutes.
        int minutes = remainingTimeInSeconds / 60 % 60;
        int hours = remainingTimeInSeconds / 3600;
        int seconds = remainingTimeInSeconds % 60;
        Debug.Log("HOURS : " + hours + ", MINUTES: " + minutes + ", SECONDS: " + seconds);
        string timerString = string.Empty;
        while (remainingTimeInSeconds > 0) {
            yield return new WaitForSeconds(1f);
            seconds = seconds - 1;
            remainingTimeInSeconds--;
            if (seconds < 0) {
                seconds = 59;
                minutes--;
            }
            if (minutes < 0) {
                minutes = 59;
                hours--;
            }
            timerString = hours.ToString() + ":" + minutes.ToString() + ":" + seconds.ToString();
            Debug.Log("timer string: " + timerString);
            time = DateTime.Parse(timerString);
            timer.text = time.ToString("HH:mm:ss");
        }
        TimerDone(timer);
    }

    /// <summary>
    /// Hides the Text's grandparent, the same container level the progress bar lookup uses.
    /// </summary>
    void TimerDone(Text timer) {
        timer.transform.parent.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets status 2 in any scene, but notifies VariablesManager only when the loaded level is
    /// timerScene.
    /// </summary>
    void TimerDone(int index) {
        Debug.Log("TIMER DONE: " + index);
        if (timerScene == Application.loadedLevel) {
            VariablesManager.Instance.TimeRewardDone();
        }
        GlobalVariables.timeRewardStatus = 2;
    }

    /// <summary>
    /// Values are written before StopTicking runs, and the stamp is taken at save time, so the next
    /// Start or resume can measure elapsed seconds from it.
    /// </summary>
    public void SaveParameters() {
        for (int i = 0; i < playerPrefsNamesForTime.Length; i++) {
            PlayerPrefs.SetInt(playerPrefsNamesForTime[i], remainingTimesInSeconds[i]);
        }
        PlayerPrefs.SetString("LastDateTR", System.DateTime.Now.ToString());
        PlayerPrefs.Save();
        StopTicking();
        Debug.Log("^^^^^^^^ OvDE POZVAN STOP TICKING JEDINI KOJI POSTOJI");
        Debug.Log("PAUSED TIME u pause: " + System.DateTime.Now.ToString() + ", remaining time in seconds: " + remainingTimesInSeconds[0]);
    }

    void OnApplicationPause(bool status) {
        if (status) {
            SaveParameters();
            // Only the first timer's remaining seconds schedule a reminder, under a fixed ID that
            // Awake and resume cancel.
            if (GlobalVariables.allowNotifications == 1 && remainingTimesInSeconds[0] > 0) {
                NotifficationsManager.SetNottification(remainingTimesInSeconds[0], "Your reward is ready, come back to collect it!", 11223312);
            }
        } else {
            // On resume, only timers that still had time at pause are recomputed from the stored
            // value and the elapsed time; SaveParameters stopped their coroutines, so
            // StartTicking(true) launches fresh ones.
            for (int i = 0; i < remainingTimesInSeconds.Length; i++) {
                if (remainingTimesInSeconds[i] > 0) {
                    string paused = PlayerPrefs.GetString("LastDateTR");
                    string resumed = System.DateTime.Now.ToString();
                    Debug.Log("1 - PAUSED TIME: " + paused + ", RESUMED TIME: " + resumed);
                    TimeSpan difference = DateTime.Parse(resumed) - DateTime.Parse(paused);
                    Debug.Log("2 - PAUSED TIME: " + paused + ", RESUMED TIME: " + resumed + ", DIFFERENCE: " + difference + ", total time: " + totalTimesToWaitInSeconds[i]);
                    int difInSec = (int)difference.TotalSeconds;
                    difInSec = Mathf.Clamp(difInSec, 0, totalTimesToWaitInSeconds[i]);
                    if (difInSec >= totalTimesToWaitInSeconds[i]) {
                        TimerDone(i);
                    } else {
                        int lastTime = PlayerPrefs.GetInt(playerPrefsNamesForTime[i]);
                        Debug.Log("LAST TIME FOR " + i + ": " + lastTime);
                        lastTime = Mathf.Clamp(lastTime, 0, totalTimesToWaitInSeconds[i]);
                        Debug.Log("LAST TIME FOR " + i + " AFTER CLAMP : " + lastTime);
                        remainingTimesInSeconds[i] = lastTime - difInSec;
                        Debug.Log("^^^^^^^^ OvDE POZVAN START TICKING U TIMER TICK ON RESUME");
                        StartTicking(true, i);
                    }
                }
            }

            if (GlobalVariables.allowNotifications == 1) {
                NotifficationsManager.CancelNotiffication(11223312);
            }
        }
    }

    /// <summary>
    /// Saves and schedules a reminder just as pausing does; quitting skips the resume path, so the
    /// next launch restores the timers in Start.
    /// </summary>
    void OnApplicationQuit() {
        SaveParameters();
        if (GlobalVariables.allowNotifications == 1 && remainingTimesInSeconds[0] > 0) {
            NotifficationsManager.SetNottification(remainingTimesInSeconds[0], "Your reward is ready, come back to collect it!", 11223312);
        }
    }
}
