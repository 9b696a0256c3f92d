/*
 * Generates random per-level scores for a run of match-3 levels and shows them in a UI list with a
 * grand total. Start builds one label per level from a prefab. Public step methods move a 1-based
 * level cursor by one or ten, clamped to 1 through the level maximum. GenerateAndUpdateScore fills
 * the current level's slot, AutoGenerate fills every slot from level 1 upward, and both then
 * re-sum the whole scores array into the total text. Update keeps the level display current and
 * shows or hides the canvas from keys or touch count.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreCalculator : MonoBehaviour
{
    /// <summary>
    /// 1-based current level; scores and scoreTexts are indexed with levelCounter - 1, so it must
    /// stay within 1 to maxNumberOfMatch3Levels.
    /// </summary>
    private int levelCounter = 1;
    /// <summary>
    /// When true, each generated score is drawn from the lower 500 to 569 band instead of the
    /// level's band.
    /// </summary>
    private bool eventCalculator;
    public Text levelNumber;
    public Transform scoreContainer;
    public GameObject[] scoreLabels;
    private Text[] scoreTexts;
    public GameObject scoreLabel;
    /// <summary>
    /// Start replaces this with a fresh zero-filled array, so levels not yet scored add 0 to the
    /// grand total.
    /// </summary>
    public int[] scores;
    public Text grandTotalText;
  

    private void Awake()
    {
        // Starting inactive defers Start until the object is first activated; until then scores
        // and scoreTexts are null, and the generate methods would throw.
        gameObject.SetActive(false);
    }

    private void Start()
    {
        scoreTexts = new Text[GameConstants.maxNumberOfMatch3Levels];
        scores = new int[GameConstants.maxNumberOfMatch3Levels];
        scoreLabels = new GameObject[GameConstants.maxNumberOfMatch3Levels];
        for (int t = 0; t < GameConstants.maxNumberOfMatch3Levels; t++)
        {
            // Labels are parented under scoreContainer in index order, so label t shows level t +
            // 1.
            GameObject go = Instantiate(scoreLabel, scoreContainer);
            scoreTexts[t] = go.GetComponentInChildren<Text>();
            scoreTexts[t].text = "level - " + (t + 1);
        }
    }

    void Update()
    {
        levelNumber.text = levelCounter.ToString();
        // Only canvas rendering is toggled; the object stays active and Update keeps running.
        // Three touches hide it and four show it, checked every frame the touches are held.
        if (Input.GetKeyDown(KeyCode.Alpha5) || Input.touchCount == 3)
        {
            gameObject.GetComponent<Canvas>().enabled = false;
        }

        if (Input.GetKeyDown(KeyCode.Alpha6) || Input.touchCount == 4)
        {
            gameObject.GetComponent<Canvas>().enabled = true;
        }
    }

    public void NextLevel()
    {
        if (levelCounter < GameConstants.maxNumberOfMatch3Levels)
            levelCounter++;
    }

    public void PrevLevel()
    {
        if (levelCounter > 1)
            levelCounter--;
    }

    public void NextNextLevel()
    {
        // Jumps ten levels but clamps at the maximum, so from level 5 it goes to 15 and near the
        // end it stops on the last level.
        if (levelCounter < GameConstants.maxNumberOfMatch3Levels)
            levelCounter = Mathf.Min(levelCounter + 10, GameConstants.maxNumberOfMatch3Levels);
    }

    public void PrevPrevLevel()
    {
        // From level 7 this gives Max(-3, 1) = 1, so the cursor never drops below the first level.
        if (levelCounter > 1)
            levelCounter = Mathf.Max(levelCounter - 10, 1);
    }

 
    public void GenerateAndUpdateScore()
    {
        int minValue;
        int maxValue;

        minValue = 550;
        maxValue = 600;

        var value = Random.Range(minValue, maxValue);
        int lVal = 0;

        // The bands rise by 5 per level range. Integer Random.Range excludes its upper bound, so
        // level 30 falls in 22 to 46 and gets 555 to 624. Levels from 333 up, and any value no
        // band matches, get 605 to 674.
        if (levelCounter >= 0 && levelCounter <= 21)
        {
            lVal = Random.Range(550, 620);
        }
        else if (levelCounter >= 22 && levelCounter <= 46)
        {
            lVal = Random.Range(555, 625);
        }
        else if (levelCounter >= 47 && levelCounter <= 81)
        {
            lVal = Random.Range(560, 630);
        }
        else if (levelCounter >= 82 && levelCounter <= 104)
        {
            lVal = Random.Range(565, 635);
        }
        else if(levelCounter >= 105 && levelCounter <= 140)
        {
            lVal = Random.Range(570, 640);
        }
        else if (levelCounter >= 141 && levelCounter <= 173)
        {
            lVal = Random.Range(575, 645);
        }
        else if (levelCounter >= 174 && levelCounter <= 209)
        {
            lVal = Random.Range(580, 650);
        }
        else if (levelCounter >= 210 && levelCounter <= 239)
        {
            lVal = Random.Range(585, 655);
        }
        else if (levelCounter >= 240 && levelCounter <= 272)
        {
            lVal = Random.Range(590, 660);
        }
        else if (levelCounter >= 273 && levelCounter <= 299)
        {
            lVal = Random.Range(595, 665);
        }
        else if (levelCounter >= 300 && levelCounter <= 332)
        {
            lVal = Random.Range(600, 670);
        }
        else if (levelCounter >= 333 && levelCounter <= GameConstants.maxNumberOfMatch3Levels)
        {
            lVal = Random.Range(605, 675);
        }
        else
        {
            lVal = Random.Range(605, 675);
        }

        if(eventCalculator)
        {
            lVal = Random.Range(500, 570);
        }


        // Overwrites the slot, so generating the same level again replaces its score instead of
        // adding to it.
        scores[levelCounter - 1] = lVal;
        scoreTexts[levelCounter - 1].text = "level - " + (levelCounter ) + " : " +  (lVal);
       
        // The total is re-summed over every slot each time, so replaced scores are never counted
        // twice.
        int lGrandTotal = 0;
        for (int t = 0; t < GameConstants.maxNumberOfMatch3Levels; t++)
        {
            lGrandTotal += scores[t];
        }
        grandTotalText.text = (lGrandTotal).ToString();

    }

    public void AutoGenerate()
    {
        int minValue;
        int maxValue;

        minValue = 550;
        maxValue = 600;
        // Resets the cursor to 1 and advances it once per pass, so slot t receives level t + 1's
        // band.
        levelCounter = 1;

        for (int t = 0; t < GameConstants.maxNumberOfMatch3Levels; t++)
        {
            var value = Random.Range(minValue, maxValue);
            int lVal = 0;

            if (levelCounter >= 0 && levelCounter <= 21)
            {
                lVal = Random.Range(550, 620);
            }
            else if (levelCounter >= 22 && levelCounter <= 46)
            {
                lVal = Random.Range(555, 625);
            }
            else if (levelCounter >= 47 && levelCounter <= 81)
            {
                lVal = Random.Range(560, 630);
            }
            else if (levelCounter >= 82 && levelCounter <= 104)
            {
                lVal = Random.Range(565, 635);
            }
            else if (levelCounter >= 105 && levelCounter <= 140)
            {
                lVal = Random.Range(570, 640);
            }
            else if (levelCounter >= 141 && levelCounter <= 173)
            {
                lVal = Random.Range(575, 645);
            }
            else if (levelCounter >= 174 && levelCounter <= 209)
            {
                lVal = Random.Range(580, 650);
            }
            else if (levelCounter >= 210 && levelCounter <= 239)
            {
                lVal = Random.Range(585, 655);
            }
            else if (levelCounter >= 240 && levelCounter <= 272)
            {
                lVal = Random.Range(590, 660);
            }
            else if (levelCounter >= 273 && levelCounter <= 299)
            {
                lVal = Random.Range(595, 665);
            }
            else if (levelCounter >= 300 && levelCounter <= 332)
            {
                lVal = Random.Range(600, 670);
            }
            else if (levelCounter >= 333 && levelCounter <= GameConstants.maxNumberOfMatch3Levels)
            {
                lVal = Random.Range(605, 675);
            }
            else
            {
                lVal = Random.Range(605, 675);
            }

            if (eventCalculator)
            {
                lVal = Random.Range(500, 570);
            }


            scores[levelCounter - 1] = lVal;
            scoreTexts[levelCounter - 1].text = "level - " + (levelCounter ) + " : " +  (lVal);

            // On the final pass the cursor is already at the maximum and is not incremented, so
            // the loop leaves it on the last level.
            if (levelCounter < GameConstants.maxNumberOfMatch3Levels)
                levelCounter++;

        }

        //Grand Total
        int lGrandTotal = 0;
        for (int t = 0; t < GameConstants.maxNumberOfMatch3Levels; t++)
        {
            lGrandTotal += scores[t];
        }
        grandTotalText.text = (lGrandTotal).ToString();
    }
}
