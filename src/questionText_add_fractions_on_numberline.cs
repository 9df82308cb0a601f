using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class has no logic; it only exposes the two text fields.
/// </summary>
public class questionText_add_fractions_on_numberline : MonoBehaviour {

	public Text upText;

	public Text problemLineText;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
