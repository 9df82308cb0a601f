using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game screen: sets a level's sums on the question clips and the answer tiles, and loads the
/// end screen once every clip is filled.
/// </summary>
public class bgManager_add_fractions_on_numberline : MonoBehaviour
{
    // Static, so the level and the time outlive the scene loads.
    public static int CurrentLevel;
    public static string total_time_taken;

    public List<GameObject> questionClips;
    public List<answerText_add_fractions_on_numberline> answers;
    public bool helpSet;
    private float startTime;

    // Use this for initialization
    void Start()
    {
        startTime = Time.time;
        int denominator = CurrentLevel + 4;
        System.Random random = new System.Random();

        // Every pair of numerators from 1 whose sum is at most the denominator, so the sum lands on
        // the line from 0 to 1; each clip takes a different one.
        List<int[]> sums = new List<int[]>();
        for (int a = 1; a < denominator; a++)
        {
            for (int c = 1; a + c <= denominator; c++)
            {
                sums.Add(new int[] { a, c });
            }
        }
        sums = sums.OrderBy(s => random.Next()).Take(questionClips.Count).ToList();
        List<int[]> shuffled = sums.OrderBy(s => random.Next()).ToList();

        for (int i = 0; i < questionClips.Count; i++)
        {
            validationValues_add_fractions_on_numberline values = questionClips[i].GetComponent<validationValues_add_fractions_on_numberline>();
            values.Value1 = sums[i][0].ToString();
            values.Value2 = sums[i][1].ToString();
            values.Value3 = values.Value4 = denominator.ToString();

            answers[i].upText1.text = shuffled[i][0].ToString();
            answers[i].upText2.text = shuffled[i][1].ToString();
            answers[i].downText1.text = answers[i].downText2.text = denominator.ToString();
        }
    }

    public void checkNextQuestion()
    {
        foreach (GameObject clip in questionClips)
        {
            if (clip.tag != "Finish")
            {
                return;
            }
        }
        total_time_taken = (int)(Time.time - startTime) + " seconds";
        Application.LoadLevel("endScreen_add_fractions_on_numberline");
    }
}
