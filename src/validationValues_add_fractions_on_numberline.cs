using UnityEngine;

/// <summary>
/// The sum on one question clip, held as text for checking answers: the two numerators, then the
/// two denominators.
/// </summary>
public class validationValues_add_fractions_on_numberline : MonoBehaviour
{
    public string Value1;
    public string Value2;
    public string Value3;
    public string Value4;
}
