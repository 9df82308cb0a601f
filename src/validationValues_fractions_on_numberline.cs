using UnityEngine;
using UnityEngine.UI;

public class validationValues_fractions_on_numberline : MonoBehaviour
{

    /// <summary>
    /// Numerator and denominator, held as text for checking answers.
    /// </summary>
    public string upValue;
    public string downValue;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
