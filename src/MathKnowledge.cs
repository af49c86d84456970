/*
 * Runs a counting game scene with three modes: learning numbers, testing them, and single-digit
 * addition and subtraction. Start resets the stored levels, and two seconds later DelayAfterInit
 * reads the chosen mode from PlayerPrefs and starts its first round. Each round spawns items one
 * at a time through timed coroutines, speaks each count through the text-to-speech component, and
 * sets a load flag when the last item appears; only then do the public click handlers accept
 * input. A correct answer advances a step counter and the progress bar, and after enough steps the
 * level rises, with Invoke calls scheduling cleanup, a progress reset and the next round. Learn
 * and test hand off to each other after level nine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MathKnowledge : MonoBehaviour
{
    public Level CurrentLevel;
    /// <summary>
    /// Spawn points shared by all modes: learn and test items use index 5 upward, arithmetic left
    /// items 0 upward and right items 10 upward, so a count of N in learn or test needs indices up
    /// to 4+N.
    /// </summary>
    public Transform[] ItemPos;
    public Transform NumberLearnPos;
    public Transform NumberTestPos;
    /// <summary>
    /// Seconds between successive item spawns; item i of a row waits i times this value.
    /// </summary>
    public float DelayTime = 0.5f;
    public GameObject LearnGuide;
    public Transform LeftNumberPos;
    public Transform RightNumberPos;
    public Transform ResultPos;
    public Transform AddObj;
    public Transform MinusObj;
    public Transform EqualObj;

    /// <summary>
    /// Digit prefabs indexed by the value they show, so Numbers[3] is spawned for the value 3.
    /// </summary>
    public Transform[] Numbers;
    public Transform[] ShowItems;

    public GameObject LevelLearnPanel;
    public GameObject LevelTestPanel;
    public GameObject LevelArithmeticPanel;

    public TextToSpeech Speach;
    public UIProgressBar Progress;
    public GameObject MoveCoin;
    public UILabel CoinLabel;

    [SerializeField]
    private int LearnNumber;
    /// <summary>
    /// The last learn number, kept so that random rounds avoid showing the same count twice in a
    /// row.
    /// </summary>
    private int PreviousLearnNumber;
    private int LearnItemsIndex;
    private bool IsLearnNumberLoad;
    /// <summary>
    /// Rounds completed in the current learn level; the level finishes when this exceeds
    /// MaxLearnStep, that is after MaxLearnStep + 1 correct rounds.
    /// </summary>
    private int LearnStep;
    private int MaxLearnStep;

    private int TestNumber;
    private int TestItemsIndex;
    private bool IsTestNumberLoad;
    private int TestStep;
    private int MaxTestStep;

    private int LeftNumber;
    private int RightNumber;
    private int ResultNumber;
    private int ArithmeticItemsIndex;
    private bool IsAddOperating;
    private bool IsArithmeticLoad;
    private int ArithmeticStep;
    private int MaxArithmeticStep;
    /// <summary>
    /// An instance field, so the learn guide appears only on the first learn round after the scene
    /// loads.
    /// </summary>
    private bool IsFirstLoad = true;

    /// <summary>
    /// Left-hand items of the current arithmetic round, in spawn order; subtraction hides them from
    /// the end, so the list must hold only this round's items and is cleared after each correct
    /// answer.
    /// </summary>
    private List<GameObject> LeftObjs = new List<GameObject>();
    /// <summary>
    /// Items hidden during subtraction, destroyed together once the last one is hidden.
    /// </summary>
    private List<GameObject> DeleteObjs = new List<GameObject>();

    void Start()
    {
        CoinLabel.text = PlayerPrefsKey.GetGameCoins().ToString();

        // Every scene load overwrites the saved levels, so the modes restart at learn 1, test 1
        // and arithmetic 2.
        SetLearnNumberLevel(1);
        SetTestNumberLevel(1);
        SetArithmeticLevel(2);

        Progress.value = 0;
        // Invoke looks methods up by name string, so renaming any method passed to Invoke here or
        // below silently stops it from being called.
        Invoke("DelayAfterInit", 2f);
    }

    void DelayAfterInit()
    {
        // A stored 1 selects learning, 2 selects testing, and any other value selects arithmetic.
        int type = PlayerPrefs.GetInt("MatkKnowledgeType", 1);
        if (type == 1)
        {
            CurrentLevel = Level.LevelLearn;

        }
        else if (type == 2)
        {
            CurrentLevel = Level.LevelTest;

        }
        else
        {
            CurrentLevel = Level.LevelArithmetic;
        }
        if (CurrentLevel == Level.LevelLearn)
        {
            LevelLearnPanel.SetActive(true);
            LevelTestPanel.SetActive(false);
            LearnNumberStart();
        }
        else if (CurrentLevel == Level.LevelTest)
        {
            LevelLearnPanel.SetActive(false);
            LevelTestPanel.SetActive(true);
            TestNumberStart();
        }
        else if (CurrentLevel == Level.LevelArithmetic)
        {
            LevelLearnPanel.SetActive(false);
            LevelTestPanel.SetActive(false);
            LevelArithmeticPanel.SetActive(true);
            ArithmeticStart();
        }
    }

    //========================= Learn Numbers
    void LearnNumberStart()
    {
        IsLearnNumberLoad = false;
        // The step cap is the level but never below 4; level 2 gives 5 rounds, level 7 gives 8
        // rounds.
        int currentLevel = GetLearnNumberLevel();
        if (currentLevel < 4)
        {
            MaxLearnStep = 4;
        }
        else
        {
            MaxLearnStep = currentLevel;
        }
        // The first round shows the level's own number and the second the one below it, so the new
        // number is met first; later rounds pick at random.
        if (LearnStep == 0)
        {
            LearnNumber = currentLevel;
        }
        else if (LearnStep == 1)
        {
            LearnNumber = currentLevel - 1;
            if (LearnNumber < 0)
            {
                LearnNumber = 0;
            }
        }
        else
        {
            // Integer Random.Range excludes the upper bound, so this picks 0 to level-1; a repeat
            // of the previous pick is bumped up by one, e.g. level 3, previous 2, pick 2 becomes
            // 3.
            LearnNumber = Random.Range(0, currentLevel);
            if (PreviousLearnNumber == LearnNumber)
            {
                LearnNumber++;
                if (LearnNumber > currentLevel)
                {
                    LearnNumber -= 2;
                }
                if (LearnNumber < 0)
                {
                    LearnNumber = 0;
                }
            }
        }
        PreviousLearnNumber = LearnNumber;
        LearnItemsIndex = Random.Range(0, ShowItems.Length);
        // Zero still runs one coroutine so that "Zero" is spoken and the round is marked loaded,
        // though ShowLearnDelay spawns no item for it.
        if (LearnNumber == 0)
        {
            StartCoroutine(ShowLearnDelay(ShowItems[LearnItemsIndex].gameObject, 5, 0f, 0));
        }
        else
        {
            for (int i = 0; i < LearnNumber; i++)
            {
                float returnTime = i * DelayTime;
                // Item i appears at ItemPos[5+i] after i*DelayTime seconds and speaks i+1; with 3
                // items and DelayTime 0.5 they appear at 0, 0.5 and 1 second, counting One, Two,
                // Three.
                StartCoroutine(ShowLearnDelay(ShowItems[LearnItemsIndex].gameObject, 5 + i, returnTime, i + 1));
            }
        }
    }

    /// <summary>
    /// Spawns one counted item after its delay; the coroutine carrying the final count also shows
    /// the digit, and setting IsLearnNumberLoad there is what lets ResetCognize respond.
    /// </summary>
    IEnumerator ShowLearnDelay(GameObject obj, int Index, float returnTime, int number)
    {
        yield return new WaitForSeconds(returnTime);
        SpeakNumber(number);

        if (LearnNumber != 0)
        {
            Instantiate(obj, ItemPos[Index].position, ItemPos[Index].rotation);
        }
        if (number == LearnNumber || LearnNumber == 0)
        {
            // A digit prefab is spawned only for values below ten.
            if (LearnNumber < 10)
            {
                Instantiate(Numbers[LearnNumber], NumberLearnPos.position, NumberLearnPos.rotation);
            }

            if (IsFirstLoad)
            {
                IsFirstLoad = false;
                LearnGuide.SetActive(true);
            }
            IsLearnNumberLoad = true;
        }
    }

    /// <summary>
    /// Advances the learn round when the learner taps on; the flag is cleared first, so repeated
    /// taps during the delays do nothing until the next round has loaded.
    /// </summary>
    public void ResetCognize()
    {
        if (IsLearnNumberLoad)
        {
            if (LearnGuide.activeSelf)
            {
                LearnGuide.SetActive(false);
            }
            IsLearnNumberLoad = false;
            LearnStep++;
            // Progress is the step over MaxLearnStep + 1, so with a cap of 4 the bar rises 0.2 per
            // round and reaches 1 on the round that ends the level.
            Progress.value = LearnStep * 1f / (MaxLearnStep + 1);

            if (LearnStep > MaxLearnStep)
            {
                LearnStep = 0;
                if (GetLearnNumberLevel() < 9)
                {
                    MoveCoin.SetActive(true);
                    SpeakNumber(LearnNumber);
                    Invoke("DelayDestroyItems", 2f);
                    Invoke("ResetProgress", 3f);
                    Invoke("LearnNumberStart", 4f);
                  // The level is raised now, before the scheduled LearnNumberStart runs four
                  // seconds later, so that round already uses the new level.
                  SetLearnNumberLevel(GetLearnNumberLevel() + 1);

                }
                else
                {
                    // At level nine learning ends instead of rising further.
                    LearnEnd();
                    return;
                }

            }
            else
            {

                SpeakNumber(LearnNumber);
                Invoke("DelayDestroyItems", 2f);
                Invoke("LearnNumberStart", 3f);
            }

        }
    }

    /// <summary>
    /// Pending invokes and spawn coroutines are cancelled before clearing, so no late item appears;
    /// after four seconds the test mode starts at level 1.
    /// </summary>
    private void LearnEnd()
    {
        CancelInvoke();
        StopAllCoroutines();
        DelayDestroyItems();
        Progress.value = 0;
        MoveCoin.SetActive(false);
        LevelLearnPanel.SetActive(false);
        Speach.SpeakOutNormal("You are so powerful, come and test it", "test-utteranceId");
        Invoke("StartTestAfterLearn", 4f);
    }

    private void StartTestAfterLearn()
    {
        CurrentLevel = Level.LevelTest;
        LevelLearnPanel.SetActive(false);
        LevelTestPanel.SetActive(true);
        SetTestNumberLevel(1);
        TestNumberStart();
    }

    /// <summary>
    /// Reads the saved learn level, 1 when none is stored.
    /// </summary>
    int GetLearnNumberLevel()
    {
        return PlayerPrefs.GetInt("LearnNumberLevel", 1);
    }

    void SetLearnNumberLevel(int level)
    {
        PlayerPrefs.SetInt("LearnNumberLevel", level);
    }

    //=================== Test Numbers
    void TestNumberStart()
    {
        IsTestNumberLoad = false;

        int currentLevel = GetTestNumberLevel();
        if (currentLevel < 4)
        {
            MaxTestStep = 4;
        }
        else
        {
            MaxTestStep = currentLevel;
        }
        if (TestStep == 0)
        {
            TestNumber = currentLevel;
        }
        else
        {
            // Later rounds pick from 1 to level-1; at level 1 Random.Range(1, 1) returns 1, so the
            // count is never zero here.
            TestNumber = Random.Range(1, currentLevel);
        }

        TestItemsIndex = Random.Range(0, ShowItems.Length);
        // Items use the same slots and timing as learning, ItemPos[5+i] after i*DelayTime seconds.
        for (int i = 0; i < TestNumber; i++)
        {
            float returnTime = i * DelayTime;
            StartCoroutine(ShowTestDelay(ShowItems[TestItemsIndex].gameObject, 5 + i, returnTime, i + 1));
        }
    }

    /// <summary>
    /// Spawns and speaks one counted test item; the last one enables ClickTestNumberList.
    /// </summary>
    IEnumerator ShowTestDelay(GameObject obj, int Index, float returnTime, int number)
    {
        yield return new WaitForSeconds(returnTime);
        SpeakNumber(number);
        Instantiate(obj, ItemPos[Index].position, ItemPos[Index].rotation);
        if (number == TestNumber)
        {
            IsTestNumberLoad = true;
        }
    }

    /// <summary>
    /// Checks the number chosen by the player against the shown count. The flag is cleared at once
    /// to block double taps; a wrong answer restores it so the player can retry, while a correct
    /// one leaves it cleared until the next round's items finish loading.
    /// </summary>
    public void ClickTestNumberList(int index)
    {
        Debug.Log(" =========== test");
        if (IsTestNumberLoad)
        {
            IsTestNumberLoad = false;
            Debug.Log(" =========== testClick");
            SpeakNumber(index);
            if (index == TestNumber)
            {
                TestStep++;
                Progress.value = TestStep * 1f / (MaxTestStep + 1);

                //reset test if finish one level
                if (TestStep > MaxTestStep)
                {
                    TestStep = 0;
                    // The level is raised on passing the step cap; once it would exceed nine,
                    // TestEnd takes over and the return skips the praise and digit below.
                    if (GetTestNumberLevel() <= 9)
                    {
                        SetTestNumberLevel(GetTestNumberLevel() + 1);
                        if (GetTestNumberLevel() > 9)
                        {
                            TestEnd();
                            return;
                        }
                        MoveCoin.SetActive(true);
                        Invoke("DelayDestroyItems", 2f);
                        Invoke("ResetProgress", 2.5f);
                        Invoke("TestNumberStart", 3f);
                    }
                }
                else
                {
                    Invoke("DelayDestroyItems", 2f);
                    Invoke("TestNumberStart", 2.5f);
                }
                // Unless TestEnd returned above, praise is spoken after one second and the digit
                // for the count is shown.
                StartCoroutine(SpeakDelay(1f, "Great, you are brilliant"));
                Instantiate(Numbers[TestNumber], NumberTestPos.position, NumberTestPos.rotation);

            }
            else
            {
                IsTestNumberLoad = true;
                StartCoroutine(SpeakDelay(1f, "Wrong Number"));
            }
        }
    }

    /// <summary>
    /// Mirrors LearnEnd: cancels pending work, clears the board and after four seconds switches
    /// back to learning at level 1.
    /// </summary>
    private void TestEnd()
    {
        CancelInvoke();
        StopAllCoroutines();
        DelayDestroyItems();
        Progress.value = 0;
        MoveCoin.SetActive(false);
        LevelTestPanel.SetActive(false);
        Speach.SpeakOutNormal("You are so powerful", "test-utteranceId");
        Invoke("StartLearnAftertest", 4f);
    }

    private void StartLearnAftertest()
    {
        CurrentLevel = Level.LevelLearn;
        LevelLearnPanel.SetActive(true);
        LevelTestPanel.SetActive(false);
        SetLearnNumberLevel(1);
        LearnNumberStart();
    }

    int GetTestNumberLevel()
    {
        return PlayerPrefs.GetInt("TestNumberLevel", 1);
    }

    void SetTestNumberLevel(int level)
    {
        PlayerPrefs.SetInt("TestNumberLevel", level);
    }

    //========================= Arithmetic
    void ArithmeticStart()
    {
        // The step cap follows the same rule as learning; the coin flip picks addition or
        // subtraction with equal chance.
        IsArithmeticLoad = false;
        int currentLevel = GetArithmeticLevel();
        if (currentLevel < 4)
        {
            MaxArithmeticStep = 4;
        }
        else
        {
            MaxArithmeticStep = currentLevel;
        }
        IsAddOperating = (Random.Range(0, 2) == 0) ? true : false;

        if (IsAddOperating)
        {
            // Addition keeps the sum at most nine: if 10 - LeftNumber exceeds the level,
            // RightNumber stays below the level and the sum below nine; otherwise RightNumber is
            // at most 9 - LeftNumber. Example: level 9, LeftNumber 6 gives RightNumber 0 to 3.
            LeftNumber = Random.Range(0, currentLevel);
            if (10 - LeftNumber > currentLevel)
            {
                RightNumber = Random.Range(0, currentLevel);
            }
            else
            {
                RightNumber = Random.Range(0, 10 - LeftNumber);
            }
            ResultNumber = LeftNumber + RightNumber;
        }
        else
        {
            // Subtraction takes LeftNumber from 1 upward and RightNumber from 0 to LeftNumber
            // inclusive, so the result is never negative; LeftNumber 4 gives results 0 to 4.
            LeftNumber = Random.Range(1, currentLevel);
            RightNumber = Random.Range(0, LeftNumber + 1);
            ResultNumber = LeftNumber - RightNumber;
        }

        // Shows the sign for this round's operation and the equals sign.
        if (IsAddOperating)
        {
            if (!AddObj.gameObject.activeSelf)
            {
                AddObj.gameObject.SetActive(true);
            }
            if (MinusObj.gameObject.activeSelf)
            {
                MinusObj.gameObject.SetActive(false);
            }
            if (!EqualObj.gameObject.activeSelf)
            {
                EqualObj.gameObject.SetActive(true);
            }
        }
        else
        {
            if (AddObj.gameObject.activeSelf)
            {
                AddObj.gameObject.SetActive(false);
            }
            if (!MinusObj.gameObject.activeSelf)
            {
                MinusObj.gameObject.SetActive(true);
            }
            if (!EqualObj.gameObject.activeSelf)
            {
                EqualObj.gameObject.SetActive(true);
            }
        }


        ArithmeticItemsIndex = Random.Range(0, ShowItems.Length);
        SpeakNumber(LeftNumber);
        Instantiate(Numbers[LeftNumber], LeftNumberPos.position, LeftNumberPos.rotation);
        Instantiate(Numbers[RightNumber], RightNumberPos.position, RightNumberPos.rotation);
        // With no left items there is nothing to wait for, so the right side starts after 0.2
        // seconds; otherwise the last left item starts it from ShowArithDelay.
        if (LeftNumber == 0)
        {
            StartCoroutine(ShowRight(0.2f));
        }
        else
        {
            for (int i = 0; i < LeftNumber; i++)
            {
                float returnTime = i * DelayTime;
                StartCoroutine(ShowArithDelay(ShowItems[ArithmeticItemsIndex].gameObject, i, returnTime, true));
            }
        }
    }

    /// <summary>
    /// Only reached when LeftNumber is 0, which subtraction never produces, so in practice it
    /// speaks "plus" and spawns the right-hand items.
    /// </summary>
    IEnumerator ShowRight(float returnTime)
    {
        yield return new WaitForSeconds(returnTime);
        if (IsAddOperating)
        {
            StartCoroutine(SpeakDelay(0.5f, "plus"));
        }
        else
        {
            StartCoroutine(SpeakDelay(0.5f, "minus"));
        }
        if (RightNumber == 0)
        {
            StartCoroutine(ShowArithDelay(ShowItems[ArithmeticItemsIndex].gameObject, 10, DelayTime + 1, false));
        }
        else
        {
            for (int i = 0; i < RightNumber; i++)
            {
                // Right item i waits (i+1)*DelayTime + 1 seconds, leaving a one-second gap for the
                // spoken operator; with DelayTime 0.5 two items appear at 1.5 and 2 seconds.
                float time = (i + 1) * DelayTime + 1;
                StartCoroutine(ShowArithDelay(ShowItems[ArithmeticItemsIndex].gameObject, i + 10, time, false));
            }
        }
    }

    /// <summary>
    /// Spawns one arithmetic item, or nothing for an empty right side, then chains the round: the
    /// last left item starts the right side, and the last right item, or the empty one, enables
    /// ClickArithList.
    /// </summary>
    IEnumerator ShowArithDelay(GameObject obj, int Index, float returnTime, bool IsLeft)
    {
        yield return new WaitForSeconds(returnTime);
        GameObject itemLeft = null;
        if (!IsLeft && RightNumber == 0)
        {

        }
        else
        {
            itemLeft = Instantiate(obj, ItemPos[Index].position, ItemPos[Index].rotation);
        }

        if (IsLeft)
        {
            // itemLeft is never null on this path, since only right-side calls with RightNumber 0
            // skip the spawn.
            LeftObjs.Add(itemLeft);
            if (LeftNumber == 0 || Index == LeftNumber - 1)
            {
                if (IsAddOperating)
                {
                    StartCoroutine(SpeakDelay(0.5f, "plus"));
                }
                else
                {
                    StartCoroutine(SpeakDelay(0.5f, "minus"));
                }
                if (RightNumber == 0)
                {
                    StartCoroutine(ShowArithDelay(ShowItems[ArithmeticItemsIndex].gameObject, 10, DelayTime + 1, false));
                }
                else
                {
                    if (IsAddOperating)
                    {
                        for (int i = 0; i < RightNumber; i++)
                        {
                            float time = (i + 1) * DelayTime + 1;
                            StartCoroutine(ShowArithDelay(ShowItems[ArithmeticItemsIndex].gameObject, i + 10, time, false));
                        }
                    }
                    else
                    {
                        // For subtraction no right items appear; instead RightNumber left items
                        // are hidden one by one on the same schedule.
                        for (int i = 0; i < RightNumber; i++)
                        {
                            float time = (i + 1) * DelayTime + 1;
                            StartCoroutine(DeleteArithDelay(i, time));
                        }
                    }
                }
            }
        }
        else
        {
            // Index is offset by 10 because right items use slots 10 upward.
            if (Index - 10 == RightNumber - 1 || RightNumber == 0)
            {
                SpeakNumber(RightNumber);
                StartCoroutine(SpeakDelay(0.6f, "Equal"));
                IsArithmeticLoad = true;
            }
        }
    }

    /// <summary>
    /// Hides the left item at position Count-1-Index, so removal works backward from the last
    /// spawned item; with 4 left items and RightNumber 2 it hides items 3 then 2. The last hide
    /// destroys all hidden items and enables answering.
    /// </summary>
    IEnumerator DeleteArithDelay(int Index, float returnTime)
    {
        yield return new WaitForSeconds(returnTime);
        LeftObjs[LeftObjs.Count - 1 - Index].SetActive(false);
        DeleteObjs.Add(LeftObjs[LeftObjs.Count - 1 - Index]);
        if (Index == RightNumber - 1)
        {
            for (int i = 0; i < DeleteObjs.Count; i++)
            {
                Destroy(DeleteObjs[i]);
            }
            SpeakNumber(RightNumber);
            StartCoroutine(SpeakDelay(0.6f, "Equal"));
            IsArithmeticLoad = true;
            DeleteObjs.Clear();
        }
    }

    /// <summary>
    /// Checks the chosen result; a wrong answer leaves IsArithmeticLoad set so the player can
    /// retry, and a correct one clears it until the next round loads.
    /// </summary>
    public void ClickArithList(int index)
    {
        if (IsArithmeticLoad)
        {
            SpeakNumber(index);
            if (index == ResultNumber)
            {
                IsArithmeticLoad = false;
                ArithmeticStep++;
                Progress.value = 1f * ArithmeticStep / (MaxArithmeticStep + 1);

                if (ArithmeticStep > MaxArithmeticStep)
                {
                    MoveCoin.SetActive(true);
                    ArithmeticStep = 0;
                    Invoke("ResetProgress", 2f);
                    // Arithmetic levels climb to nine and then wrap back to 1 rather than ending
                    // the mode.
                    if (GetArithmeticLevel() < 9)
                    {
                        SetArithmeticLevel(GetArithmeticLevel() + 1);
                    }
                    else
                    {
                        SetArithmeticLevel(1);
                    }

                }
                Instantiate(Numbers[ResultNumber], ResultPos.position, ResultPos.rotation);
                // Must be emptied before the next round, since DeleteArithDelay indexes from the
                // end of this list.
                LeftObjs.Clear();
                StartCoroutine(SpeakArithDelay());
            }
            else
            {
                StartCoroutine(SpeakDelay(1f, "Wrong Number"));
            }
        }
    }

    /// <summary>
    /// Reads the equation aloud, starting two seconds after the correct answer with half-second
    /// gaps, then clears the board two seconds later and starts the next round half a second after
    /// that.
    /// </summary>
    IEnumerator SpeakArithDelay()
    {
        yield return new WaitForSeconds(2f);
        SpeakNumber(LeftNumber);
        yield return new WaitForSeconds(0.5f);
        if (IsAddOperating)
        {
            Speach.SpeakOutNormal("plus", "test-utteranceId");
        }
        else
        {
            Speach.SpeakOutNormal("minus", "test-utteranceId");
        }
        yield return new WaitForSeconds(0.5f);
        SpeakNumber(RightNumber);
        yield return new WaitForSeconds(0.5f);
        Speach.SpeakOutNormal("equal", "test-utteranceId");
        yield return new WaitForSeconds(0.5f);
        SpeakNumber(ResultNumber);
        yield return new WaitForSeconds(0.5f);
        Speach.SpeakOutNormal("Great, you are brilliant", "test-utteranceId");
        Invoke("DelayDestroyItems", 2f);
        Invoke("ArithmeticStart", 2.5f);
    }

    /// <summary>
    /// Reads the saved arithmetic level, 2 when none is stored.
    /// </summary>
    int GetArithmeticLevel()
    {
        return PlayerPrefs.GetInt("ArithmeticLevel", 2);
    }

    void SetArithmeticLevel(int level)
    {
        PlayerPrefs.SetInt("ArithmeticLevel", level);
    }

    void ResetProgress()
    {
        Progress.value = 0;
    }

    /// <summary>
    /// Removes every object currently tagged NumberKnow; anything spawned without that tag stays in
    /// the scene.
    /// </summary>
    void DelayDestroyItems()
    {
        GameObject[] deleteObj = GameObject.FindGameObjectsWithTag("NumberKnow");
        for (int i = 0; i < deleteObj.Length; i++)
        {
            Destroy(deleteObj[i]);
        }
    }

    IEnumerator SpeakDelay(float time, string des)
    {
        yield return new WaitForSeconds(time);
        Speach.SpeakOutNormal(des, "test-utteranceId");
    }

    IEnumerator SpeakDelay(float time, int des)
    {
        yield return new WaitForSeconds(time);
        SpeakNumber(des);
    }

    /// <summary>
    /// Speaks 0 to 9 as words; any other value speaks a single space.
    /// </summary>
    void SpeakNumber(int number)
    {
        string numberSpeech = " ";
        switch (number)
        {
            case 0:
                numberSpeech = "Zero";
                break;
            case 1:
                numberSpeech = "One";
                break;
            case 2:
                numberSpeech = "Two";
                break;
            case 3:
                numberSpeech = "Three";
                break;
            case 4:
                numberSpeech = "Four";
                break;
            case 5:
                numberSpeech = "Five";
                break;
            case 6:
                numberSpeech = "Six";
                break;
            case 7:
                numberSpeech = "Seven";
                break;
            case 8:
                numberSpeech = "Eight";
                break;
            case 9:
                numberSpeech = "Nine";
                break;
        }

        Speach.SpeakOutNormal(numberSpeech, "test-utteranceId");
    }

    /// <summary>
    /// Cancels every scheduled call and coroutine before leaving, so none fires during the scene
    /// change.
    /// </summary>
    public void BackToMenu()
    {
        CancelInvoke();
        StopAllCoroutines();
        Speach.SpeakOutNormal(" ", "test-utteranceId"); //stop speak
        SceneManager.LoadScene("MathMenu");
    }

    /// <summary>
    /// Game modes; DelayAfterInit maps the stored type to one of these, and StartTestAfterLearn and
    /// StartLearnAftertest switch between the first two.
    /// </summary>
    public enum Level
    {
        LevelLearn,
        LevelTest,
        LevelArithmetic
    }
}
