/*
 * Drives the pet's four meters (happiness, hunger, fitness and sleepiness) when they are refilled,
 * saved and restored. The Increase...Full coroutines stop a meter's decrease coroutine by name and
 * set the stored value to its target at once. They then animate the bar and percent label upward
 * over several frames before restarting the decrease. The satiety and insomnia variants instead
 * hold their meter at 100 for a timed period whose start is kept in PlayerPrefs. On pause or quit
 * the meters, room and light state are saved with a timestamp, and on resume
 * CalculateDateAndSetVariables uses the elapsed time to decay or refill each meter and re-enter
 * the last room. Treadmill posing, money updates and opening the coin panel sit alongside.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class VariablesManager : MonoBehaviour {
    /// <summary>
    /// Refills happiness to 100 with a rising animation. The field is set to 100 before the loop,
    /// so other code reads the full value at once while only the local temp value climbs on screen.
    /// </summary>
    IEnumerator IncreaseHappinessFull() {
        // Stopping by name only affects a coroutine started with the same string, which is how
        // DecreaseHappiness is restarted at the end; this keeps decay from lowering happiness
        // while the bar climbs.
        StopCoroutine("DecreaseHappiness");
        int tempHappiness = happiness;
        happiness = 100;
        while (tempHappiness < happiness) {
            // The overlay is faded back to white only while it is not already white, on the first
            // frame at or above the limit, and the Sad animator flag is cleared at the same point.
            if (tempHappiness >= limitForHappiness && fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white) {
                fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
                if(Gestures.Instance.animator.GetBool("Sad"))
                    Gestures.Instance.animator.SetBool("Sad", false);
            }

            // Each frame shows the value from before the step: starting at 10 the label reads 10,
            // 13, ..., 97, the loop exits at 100, and the exact 100% is written after it.
            fillHappiness.fillAmount = 0.01f * tempHappiness;
            percentHappiness.text = tempHappiness.ToString() + "%";
            tempHappiness += 3;
            // Yielding a float waits one frame; the value itself does not act as a delay.
            yield return Time.deltaTime;
        }
        percentHappiness.text = "100%";
        fillHappiness.fillAmount = 1f;
        // Decay resumes only after the bar has reached 100.
        StartCoroutine("DecreaseHappiness");
    }

    /// <summary>
    /// Same refill and animation for hunger, using limitForHunger for the overlay.
    /// </summary>
    IEnumerator IncreaseHungerFull() {
        StopCoroutine("DecreaseHunger");
        int tempHunger = hunger;
        hunger = 100;
        while (tempHunger < hunger) {
            if (tempHunger >= limitForHunger && fillHunger.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white) {
                fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }

            fillHunger.fillAmount = 0.01f * tempHunger;
            percentHunger.text = tempHunger.ToString() + "%";
            tempHunger += 3;
            yield return Time.deltaTime;
        }
        percentHunger.text = "100%";
        fillHunger.fillAmount = 1f;
        // During satiety hunger is held at 100, so decay is left off here and SatietyFinished
        // restarts it instead.
        if(!satietyActive)
            StartCoroutine("DecreaseHunger");
    }

    /// <summary>
    /// Same refill and animation for fitness; decay always restarts at the end.
    /// </summary>
    IEnumerator IncreaseFitnessFull() {
        StopCoroutine("DecreaseFitness");
        int tempFitness = fitness;
        fitness = 100;
        while (tempFitness < fitness) {
            if (tempFitness >= limitForFitness && fillFitness.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white) {
                fillFitness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }

            fillFitness.fillAmount = 0.01f * tempFitness;
            percentFitness.text = tempFitness.ToString() + "%";
            tempFitness += 3;
            yield return Time.deltaTime;
        }
        percentFitness.text = "100%";
        fillFitness.fillAmount = 1f;
        StartCoroutine("DecreaseFitness");
    }

    /// <summary>
    /// Same refill for sleepiness. Decay restarts only when no insomnia period is running.
    /// </summary>
    IEnumerator IncreaseSleepinessFull() {
        StopCoroutine("DecreaseSleepiness");
        int tempSleepiness = sleepiness;
        sleepiness = 100;
        while (tempSleepiness < sleepiness) {
            if (tempSleepiness >= limitForSleepiness && fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white) {
                fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }

            fillSleepiness.fillAmount = 0.01f * tempSleepiness;
            percentSleepiness.text = tempSleepiness.ToString() + "%";
            tempSleepiness += 3;
            yield return Time.deltaTime;
        }
        percentSleepiness.text = "100%";
        fillSleepiness.fillAmount = 1f;
        if (!insomniaActive)
            StartCoroutine("DecreaseSleepiness");
    }

    /// <summary>
    /// Refills hunger like IncreaseHungerFull, then starts a satiety period. The bar frame is
    /// tinted, the start time is saved under SatietyActive so a resume can work out what remains,
    /// and SatietyFinished is scheduled after satietyPeriod seconds. DecreaseHunger is not
    /// restarted here.
    /// </summary>
    IEnumerator IncreaseSatietyFull() {
        StopCoroutine("DecreaseHunger");
        int tempHunger = hunger;
        hunger = 100;
        while (tempHunger < hunger) {
            if (tempHunger >= limitForHunger && fillHunger.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white) {
                fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }
            
            fillHunger.fillAmount = 0.01f * tempHunger;
            percentHunger.text = tempHunger.ToString() + "%";
            tempHunger += 3;
            yield return Time.deltaTime;
        }
        percentHunger.text = "100%";
        fillHunger.fillAmount = 1f;
        fillHunger.transform.parent.GetComponent<Image>().color = new Color(0.73f, 1f, 0);
        
        PlayerPrefs.SetString("SatietyActive", DateTime.Now.ToString());
        satietyActive = true;

        // Cancelling first leaves only one pending end, so starting satiety again during an active
        // one gives a full new period.
        CancelInvoke("SatietyFinished");
        Invoke("SatietyFinished", satietyPeriod);
    }

    /// <summary>
    /// Ends satiety by deleting the saved start time, so a later resume no longer treats it as
    /// active. It also restores the white frame and resumes hunger decay.
    /// </summary>
    void SatietyFinished() {
        PlayerPrefs.DeleteKey("SatietyActive");
        fillHunger.transform.parent.GetComponent<Image>().color = Color.white;
        StartCoroutine("DecreaseHunger");
        satietyActive = false;
    }

    /// <summary>
    /// Insomnia counterpart of IncreaseSatietyFull: sleepiness is refilled, the frame is tinted,
    /// the start time is kept under InsomniaActive, and InsomniaFinished is scheduled after
    /// insomniaPeriod seconds.
    /// </summary>
    IEnumerator IncreaseInsomniaFull() {
        StopCoroutine("DecreaseSleepiness");
        int tempSleepiness = sleepiness;
        sleepiness = 100;
        while (tempSleepiness < sleepiness) {
            if (tempSleepiness >= limitForSleepiness && fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white) {
                fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }
            fillSleepiness.fillAmount = 0.01f * tempSleepiness;
            percentSleepiness.text = tempSleepiness.ToString() + "%";
            tempSleepiness += 3;
            yield return Time.deltaTime;
        }
        percentSleepiness.text = "100%";
        fillSleepiness.fillAmount = 1f;
        fillSleepiness.transform.parent.GetComponent<Image>().color = new Color(0.73f, 1f, 0);
        
        PlayerPrefs.SetString("InsomniaActive", DateTime.Now.ToString());
        insomniaActive = true;

        CancelInvoke("InsomniaFinished");
        Invoke("InsomniaFinished", insomniaPeriod);
    }

    /// <summary>
    /// Ends insomnia by removing its saved start, restoring the white frame and restarting
    /// sleepiness decay.
    /// </summary>
    void InsomniaFinished() {
        PlayerPrefs.DeleteKey("InsomniaActive");
        fillSleepiness.transform.parent.GetComponent<Image>().color = Color.white;
        StartCoroutine("DecreaseSleepiness");
        insomniaActive = false;
    }

    /// <summary>
    /// Tutorial version of the hunger refill. It neither stops nor restarts DecreaseHunger, and it
    /// plays the overlay animation on every frame at or above the limit, without the colour check.
    /// When done it schedules ShowBedroomButton after 3 seconds and logs the tutorial phase through
    /// GlobalVariables.FlurryEvent.
    /// </summary>
    public IEnumerator IncreaseHungerFullTutorial() {
        int tempHunger = hunger;
        hunger = 100;
        while (tempHunger < hunger) {
            if (tempHunger >= limitForHunger) {
                fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }
            fillHunger.fillAmount = 0.01f * tempHunger;
            percentHunger.text = tempHunger.ToString() + "%";
            tempHunger += 3;
            yield return Time.deltaTime;
        }
        percentHunger.text = "100%";
        fillHunger.fillAmount = 1f;
        Invoke("ShowBedroomButton", 3f);
        GlobalVariables.FlurryEvent("Tutorial Events", "Tutorial Phase", "3 - Apple eaten, hunger to 100%, waiting bedroom button");
    }

    /// <summary>
    /// The tutorial hand is hidden and the lamp collider disabled, so the lamp cannot be tapped
    /// during the 4 second wait and the refill. Both come back 1.5 seconds after the bar is full,
    /// together with the light-off button becoming interactable.
    /// </summary>
    IEnumerator IncreaseSleepinessFullTutorial() {
        tutorialHandHolder.gameObject.SetActive(false);
        GameObject.Find("4_Bedroom/Lamp").GetComponent<Collider>().enabled = false;

        yield return new WaitForSeconds(4f);
        int tempSleepiness = sleepiness;
        sleepiness = 100;
        while (tempSleepiness < sleepiness) {
            if (tempSleepiness >= limitForSleepiness) {
                fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }
            fillSleepiness.fillAmount = 0.01f * tempSleepiness;
            percentSleepiness.text = tempSleepiness.ToString() + "%";
            tempSleepiness += 3;
            yield return Time.deltaTime;
        }
        percentSleepiness.text = "100%";
        fillSleepiness.fillAmount = 1f;

        yield return new WaitForSeconds(1.5f);
        tutorialHandHolder.gameObject.SetActive(true);
        GameObject.Find("4_Bedroom/Lamp").GetComponent<Collider>().enabled = true;
        transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Button>().interactable = true;

        GlobalVariables.FlurryEvent("Tutorial Events", "Tutorial Phase", "7 - sleepiness to 100%, hand pointing to turn on light");
    }

    /// <summary>
    /// Raises fitness to the given amount rather than to 100, in half-point steps, after hiding the
    /// hand and disabling the treadmill collider for one second.
    /// </summary>
    public IEnumerator IncreaseFitnessFullTutorial(int amount) {
        if (tutorialHandHolder.gameObject.activeSelf)
            tutorialHandHolder.gameObject.SetActive(false);
        Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Collider>().enabled = false;

        yield return new WaitForSeconds(1f);
        int tempFitness = fitness;
        fitness = amount;
        // A float accumulator gives half-point steps, and the int cast truncates, so each whole
        // value stays on screen for two frames: going from 25 to 50 takes 50 frames.
        float tempFitnessFloat = tempFitness;
        while (tempFitness < fitness) {
            if (tempFitness >= limitForFitness) {
                fillFitness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }

            fillFitness.fillAmount = 0.01f * tempFitness;
            percentFitness.text = tempFitness.ToString() + "%";
            tempFitnessFloat += 0.5f;
            tempFitness = (int)tempFitnessFloat;
            // The multiplied float still waits just one frame.
            yield return Time.deltaTime * 1.5f;
        }
        percentFitness.text = amount.ToString() + "%";
        fillFitness.fillAmount = amount / 100f;

        // ClickOnThreadmillTutorial is scheduled for every amount. The switch only picks which
        // phase is logged, and amounts other than 25, 50, 75 or 100 log nothing.
        Invoke("ClickOnThreadmillTutorial", .5f);

        switch (amount) {
            case 25:
                GlobalVariables.FlurryEvent("Tutorial Events", "Tutorial Phase", "11 - Weights done, hand pointing to threadmill");
                break;
            case 50:
                GlobalVariables.FlurryEvent("Tutorial Events", "Tutorial Phase", "13 - Threadmill level 1 done, expecting next level");
                break;
            case 75:
                GlobalVariables.FlurryEvent("Tutorial Events", "Tutorial Phase", "15 - Threadmill level 2 done, expecting next level");
                break;
            case 100:
                GlobalVariables.FlurryEvent("Tutorial Events", "Tutorial Phase", "17 - Threadmill level 3 done, expecting living room button");
                break;
        }
    }
    
    /// <summary>
    /// Tutorial happiness refill after a 1.25 second pause. Once full, it schedules
    /// NameYourPetTutorial after 1 second and logs the phase.
    /// </summary>
    public IEnumerator IncreaseHappinessFullTutorial() {
        tutorialHandHolder.gameObject.SetActive(false);
        yield return new WaitForSeconds(1.25f);
        int tempHappiness = happiness;
        happiness = 100;
        while (tempHappiness < happiness) {
            if (tempHappiness >= limitForHappiness) {
                fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
                if(Gestures.Instance.animator.GetBool("Sad"))
                    Gestures.Instance.animator.SetBool("Sad", false);
            }

            fillHappiness.fillAmount = 0.01f * tempHappiness;
            percentHappiness.text = tempHappiness.ToString() + "%";
            tempHappiness += 3;
            yield return Time.deltaTime;
        }
        percentHappiness.text = "100%";
        fillHappiness.fillAmount = 1f;

        Invoke("NameYourPetTutorial", 1f);
        GlobalVariables.FlurryEvent("Tutorial Events", "Tutorial Phase", "21 - Living Room complete, show keyboard to enter name");
    }

    /// <summary>
    /// Unity passes true when the app is paused and false when it resumes. Pausing saves. Resuming
    /// recalculates the meters only once tutorialFinished reaches 1, and with the shop at location
    /// 4 it also stops the grow-food timers and opens the food at once.
    /// </summary>
    void OnApplicationPause(bool status) {
        if(status)
            SaveAllParameters();
        else {
            if (tutorialFinished >= 1) {
                CalculateDateAndSetVariables();
                if (FoodManager.Instance.ShopLocation == 4) {
                    FoodManager.Instance.StopGrowFoodTimers();
                    FoodManager.Instance.OpenGrowFoodInstant();
                }
            }
        }
    }

    /// <summary>
    /// Writes the timestamp and values that CalculateDateAndSetVariables reads back. LastDate is
    /// written with DateTime.Now.ToString and read with DateTime.Parse, so both sides must keep the
    /// same string format. PlayerPrefs.Save writes the values out before FoodManager fills its
    /// bought-food array.
    /// </summary>
    void SaveAllParameters() {
        PlayerPrefs.SetString("LastDate", System.DateTime.Now.ToString());
        PlayerPrefs.SetInt("Happiness", happiness);
        PlayerPrefs.SetInt("Hunger", hunger);
        PlayerPrefs.SetInt("Fitness", fitness);
        PlayerPrefs.SetInt("Sleepiness", sleepiness);
        PlayerPrefs.SetInt("LastActiveRoomID", lastActiveRoomID);
        PlayerPrefs.SetInt("LightON", lightON);
        PlayerPrefs.Save();
        FoodManager.Instance.FillArrayBoughtFood();
    }

    /// <summary>
    /// Quitting saves the same set as pausing.
    /// </summary>
    void OnApplicationQuit() {
        SaveAllParameters();
    }

    /// <summary>
    /// Sets happiness and redraws its label, overlay and fill in one step. Below limitForHappiness
    /// the overlay shows red, otherwise white, and the fill is value / 100, so 40 gives 0.4. No
    /// clamping happens here; CalculateDateAndSetVariables keeps its values in range before
    /// calling.
    /// </summary>
    void SetHappinessValue(int value) {
        happiness = value;
        percentHappiness.text = happiness.ToString() + "%";
        if (happiness < limitForHappiness) {
            fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyRed");
        }
        else {
            fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyWhite");
        }
        fillHappiness.fillAmount = value / 100f;
    }

    /// <summary>
    /// Hunger counterpart of SetHappinessValue, using limitForHunger.
    /// </summary>
    void SetHungerValue(int value) {
        hunger = value;
        percentHunger.text = hunger.ToString() + "%";
        if (hunger < limitForHunger) {
            fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyRed");
        }
        else {
            fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyWhite");
        }
        fillHunger.fillAmount = value / 100f;
    }

    /// <summary>
    /// Fitness counterpart of SetHappinessValue, using limitForFitness.
    /// </summary>
    void SetFitnessValue(int value) {
        fitness = value;
        percentFitness.text = fitness.ToString() + "%";
        if (fitness < limitForFitness) {
            fillFitness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyRed");
        }
        else {
            fillFitness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyWhite");
        }
        fillFitness.fillAmount = value / 100f;
    }

    /// <summary>
    /// Sleepiness counterpart of SetHappinessValue, using limitForSleepiness.
    /// </summary>
    void SetSleepinessValue(int value) {
        sleepiness = value;
        percentSleepiness.text = sleepiness.ToString() + "%";
        if (sleepiness < limitForSleepiness) {
            fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyRed");
        }
        else {
            fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyWhite");
        }
        fillSleepiness.fillAmount = value / 100f;
    }

    /// <summary>
    /// Recomputes every meter from the time since LastDate was saved. Nothing but the resumeOpened
    /// flag changes when that key is missing.
    /// </summary>
    void CalculateDateAndSetVariables() {
        if (!resumeOpened) {
            resumeOpened = true;
        }
        if (PlayerPrefs.HasKey("LastDate")) {
            previousDateTimeString = PlayerPrefs.GetString("LastDate");
            currentDateTimeString = System.DateTime.Now.ToString();
            DateTime previousDateTime;
            DateTime currentDateTime = System.DateTime.Parse(currentDateTimeString);
            previousDateTime = System.DateTime.Parse(previousDateTimeString);
            
            System.TimeSpan diffResult = currentDateTime.Subtract(previousDateTime);
            lightON = PlayerPrefs.GetInt("LightON");
            // Any absence over 8 hours, which the TotalDays test also implies, empties happiness,
            // hunger and fitness. Sleepiness goes to 0 with the light on or to 100 with it off.
            if (diffResult.TotalDays > 1 || diffResult.TotalHours > 8) {
                happiness = 0;
                hunger = 0;
                fitness = 0;
                SetHappinessValue(0);
                SetHungerValue(0);
                SetFitnessValue(0);
                if (lightON == 1) {
                    sleepiness = 0;
                    SetSleepinessValue(0);
                }
                else {
                    sleepiness = 100;
                    SetSleepinessValue(100);
                }
            }
            else {
                // Each drop rate acts as seconds per point: 600 seconds at a rate of 60 removes 10
                // points, and the int casts drop any fraction.
                int seconds = (int)diffResult.TotalSeconds;
                int happinessPrev = PlayerPrefs.GetInt("Happiness");
                int hungerPrev = PlayerPrefs.GetInt("Hunger");
                int fitnessPrev = PlayerPrefs.GetInt("Fitness");
                int sleepinessPrev = PlayerPrefs.GetInt("Sleepiness");
                int happinessDif = (int)(seconds / happinessDropRate);
                int hungerDif = (int)(seconds / hungerDropRate);
                int fitnessDif = (int)(seconds / fitnessDropRate);
                int sleepinessDif;
                // With the light off, sleepiness refills at sleepinessFillRate instead of
                // draining.
                if (lightON == 1) {
                    sleepinessDif = (int)(seconds / sleepinessDropRate);
                }
                else {
                    sleepinessDif = (int)(seconds / sleepinessFillRate);
                }
                int happinessNew = happinessPrev - happinessDif;
                int hungerNew = hungerPrev - hungerDif;
                int fitnessNew = fitnessPrev - fitnessDif;
                int sleepinessNew;
                if (lightON == 1) {
                    sleepinessNew = sleepinessPrev - sleepinessDif;
                }
                else {
                    sleepinessNew = sleepinessPrev + sleepinessDif;
                    // The points regained while asleep are also passed to UpdateExp.
                    UpdateExp(sleepinessDif);
                }

                // For these three meters a value outside 0 to 100 becomes 0 rather than the nearer
                // bound.
                if (happinessNew < 0 || happinessNew > 100) {
                    happinessNew = 0;
                }
                if (hungerNew < 0 || hungerNew > 100) {
                    hungerNew = 0;
                }
                if (fitnessNew < 0 || fitnessNew > 100) {
                    fitnessNew = 0;
                }
                // Sleepiness below 0 becomes 0. Above 100 it becomes 0 with the light on but 100
                // with it off.
                if (sleepinessNew < 0) {
                    sleepinessNew = 0;
                }
                else if (sleepinessNew > 100) {
                    if (lightON == 1)
                        sleepinessNew = 0;
                    else
                        sleepinessNew = 100;
                }
                SetHappinessValue(happinessNew);
                SetHungerValue(hungerNew);
                SetFitnessValue(fitnessNew);
                SetSleepinessValue(sleepinessNew);

                // A saved satiety start overrides the hunger computed above. The pending
                // SatietyFinished is cancelled before one of three outcomes sets hunger again.
                if (PlayerPrefs.HasKey("SatietyActive")) {
                    CancelInvoke("SatietyFinished");
                    System.TimeSpan diffSatiety = currentDateTime.Subtract(DateTime.Parse(PlayerPrefs.GetString("SatietyActive")));
                    // More than a day since satiety began: hunger is emptied and satiety ended.
                    if (diffSatiety.TotalDays > 1) {
                        hunger = 0;
                        SetHungerValue(0);
                        SatietyFinished();
                        satietyActive = false;
                    }
                    else if (diffSatiety.TotalSeconds < satietyPeriod) {
                        hunger = 100;
                        SetHungerValue(100);
                        fillHunger.transform.parent.GetComponent<Image>().color = new Color(0.73f, 1f, 0);
                        Invoke("SatietyFinished", satietyPeriod - (int)diffSatiety.TotalSeconds);
                        satietyActive = true;
                    }
                    else {
                        // Period over: hunger decays only for the time after the period ended.
                        // With a period of 3600, a rate of 60 and 5400 seconds elapsed, hunger is
                        // 100 - 90 + 60 = 70, floored at 0.
                        hungerDif = (int)(diffSatiety.TotalSeconds / hungerDropRate);
                        hungerNew = 100 - hungerDif + (int)(satietyPeriod / hungerDropRate);
                        if (hungerNew < 0)
                            hungerNew = 0;
                        SetHungerValue(hungerNew);
                        hunger = hungerNew;
                        // SatietyFinished also restarts DecreaseHunger and clears the saved start.
                        SatietyFinished();
                        satietyActive = false;
                    }

                    
                }

                // Insomnia is restored the same way for sleepiness, and sleepinessDropRate is used
                // for the decay after the period.
                if (PlayerPrefs.HasKey("InsomniaActive")) {
                    CancelInvoke("InsomniaFinished");
                    System.TimeSpan diffInsomnia = currentDateTime.Subtract(DateTime.Parse(PlayerPrefs.GetString("InsomniaActive")));
                    if (diffInsomnia.TotalDays > 1) {
                        sleepiness = 0;
                        SetSleepinessValue(0);
                        InsomniaFinished();
                        insomniaActive = false;
                    }
                    else if (diffInsomnia.TotalSeconds < insomniaPeriod) {
                        sleepiness = 100;
                        SetSleepinessValue(100);
                        fillSleepiness.transform.parent.GetComponent<Image>().color = new Color(0.73f, 1f, 0);
                        Invoke("InsomniaFinished", insomniaPeriod - (int)diffInsomnia.TotalSeconds);
                        insomniaActive = true;
                    }
                    else {
                        sleepinessDif = (int)(diffInsomnia.TotalSeconds / sleepinessDropRate);
                        sleepinessNew = 100 - sleepinessDif + (int)(insomniaPeriod / sleepinessDropRate);
                        if (sleepinessNew < 0)
                            sleepinessNew = 0;
                        SetSleepinessValue(sleepinessNew);
                        sleepiness = sleepinessNew;
                        
                        InsomniaFinished();
                        insomniaActive = false;
                    }
                }
            }
            // Room IDs 1 to 4 enter the living room, kitchen, fitness room and bedroom. Any other
            // saved ID, including the 0 GetInt returns for a missing key, enters the living room.
            // Entry is skipped while doNotEnterTheRoom is set or the wardrobe is open.
            if (!doNotEnterTheRoom && !wardrobeEntered) {
                switch (PlayerPrefs.GetInt("LastActiveRoomID")) {
                    case 1:
                        EnterLivingRoom();
                        break;
                    case 2:
                        EnterKitchen();
                        break;
                    case 3:
                        EnterFitness();
                        break;
                    case 4:
                        EnterBedroom();
                        break;
                    default:
                        EnterLivingRoom();
                        break;
                }
            }
            // With the wardrobe open, the kitchen plates are disabled instead.
            if (wardrobeEntered) {
                FoodManager.Instance.DisableAllPlatesBeforeKitchenShop();
            }
        }
    }

    /// <summary>
    /// Turns the pet to 220 degrees and moves it and its shadow to the treadmill positions.
    /// PositionPetAndShadowOffThreadmill reverses this with 180 degrees and the fitness room
    /// positions.
    /// </summary>
    public void PositionPetAndShadowOnThreadmill() {
        pet.rotation = Quaternion.Euler(0, 220, 0);
        pet.position = petPositionThreadmill;
        petShadow.localPosition = petShadowLocalPositionThreadmill;
    }

    public void PositionPetAndShadowOffThreadmill() {
        pet.rotation = Quaternion.Euler(0, 180, 0);
        pet.position = petPositionFitness;
        petShadow.localPosition = petShadowLocalPosition;
    }

    /// <summary>
    /// Stops any fitness activity before another screen opens. Pending starts of lifting or running
    /// are cancelled first. Then either an active treadmill run (level not 0) or a held weight is
    /// stopped along with its sounds and the fitness fill. The cooldown is reset in every case.
    /// </summary>
    private void CheckThreadmillAndWeightStatus() {
        Gestures.Instance.CancelBeginLiftingWeights();
        Gestures.Instance.CancelBeginRunOnThreadmill();
        if (Gestures.Instance.runOnThreadmill != 0) {
            Gestures.Instance.startedRunningRegular = false;
            Gestures.Instance.runOnThreadmill = 0;
            // The animator receives the reset level 0 before Idle is played.
            Gestures.Instance.animator.SetInteger("ThreadmillLevel", Gestures.Instance.runOnThreadmill);
            Gestures.Instance.animator.Play("Idle");
            SoundManager.Instance.Stop_ThreadmillLevel1();
            SoundManager.Instance.Stop_ThreadmillLevel2();
            SoundManager.Instance.Stop_ThreadmillLevel3();

            // Same pose as PositionPetAndShadowOffThreadmill.
            pet.position = petPositionFitness;
            pet.transform.rotation = Quaternion.Euler(0, 180, 0);
            petShadow.localPosition = petShadowLocalPosition;
            StopFillFitness();

            // The treadmill returns to its idle animation, and its run particles are hidden if
            // showing.
            Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Animator>().Play("ThreadmillIdle");
            if (Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back/RunParticles").gameObject.activeSelf)
                Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back/RunParticles").gameObject.SetActive(false);
        }
        else if (Gestures.Instance.gymWeight.activeSelf) {
            Gestures.Instance.gymWeight.SetActive(false);
            Gestures.Instance.gymWeightIcon.SetActive(true);
            Gestures.Instance.animator.Play("Idle");
            SoundManager.Instance.Stop_LiftingWeights();
            StopFillFitness();
        }

        Gestures.Instance.cooldownFitness = 0f;
    }

    /// <summary>
    /// Adds amount, which is negative for spending; zero also plays the spend sound. The new total
    /// is shown in whichever label moneyText currently points to and is saved at once under Kinta.
    /// </summary>
    public void UpdateMoney(int amount) {
        if (amount > 0)
            SoundManager.Instance.Play_EarnMoney();
        else
            SoundManager.Instance.Play_SpendMoney();
        money += amount;
        moneyText.text = money.ToString();
        PlayerPrefs.SetInt("Kinta", money);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Opens the coin panel. At shop locations 3 and 5 the bowl canvas drops its sorting override,
    /// and native ad loading there is cancelled when ads are allowed and not removed. Location 1
    /// only cancels the category ad.
    /// </summary>
    public void OpenGetCoins() {
        if (FoodManager.Instance.ShopLocation == 3 || FoodManager.Instance.ShopLocation == 5) {
            FoodManager.Instance.transform.Find("AnimationHolder/MakeYourOwnFood/MixerBottom/BowlFront").GetComponent<Canvas>().overrideSorting = false;
            if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
                FoodManager.Instance.transform.Find("AnimationHolder/MakeYourOwnFood/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
        }
        else if (FoodManager.Instance.ShopLocation == 1) {
            if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
                FoodManager.Instance.transform.Find("AnimationHolder/AllCategories/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
        }
        // The parrot is muted, fitness activity stopped, and the previous escape location kept so
        // the escape button can go back to it.
        parrotNoSounds = true;
        CheckThreadmillAndWeightStatus();
        previousLocationForEscapeButton = currentLocationForEscapeButton;
        currentLocationForEscapeButton = location.GetCoins;
        transform.Find("GetCoins").gameObject.SetActive(true);
        transform.Find("GetCoins/CoinsHolder/+Coins").GetComponent<Animator>().Play("AddCoinsDefaultState");
        SoundManager.Instance.Play_ButtonClick4();
        // moneyText is redirected to the panel's label, with the old label kept in
        // GetCoins.lastMoneyObj, so UpdateMoney shows new totals on the panel while it is open.
        GetCoins.lastMoneyObj = moneyText;
        moneyText = transform.Find("GetCoins/CoinsHolder/CoinsText").GetComponent<Text>();
        moneyText.text = money.ToString();
        // An open shop category menu is closed, with its click flag cleared and its ad loading
        // cancelled.
        if (transform.Find("ShopCategories/AnimationHolder").gameObject.activeSelf) {
            shopCategoryButtonClicked = false;
            if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
                transform.Find("ShopCategories/AnimationHolder/NativeAdsHolder").GetComponent<FacebookNativeAd>().CancelLoading();
            transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(false);
        }
    }
}
