/*
 * Lets the player drag an answer card onto a number-line slot and checks the card when it is
 * released. While dragging, the card follows the mouse. Touching an object tagged "GameController"
 * makes that object the current target, raises its Animator state and retags the question clips to
 * "1" so no other slot is picked up. On release, the card's four texts are compared with the
 * target's validation values. A match snaps the card under the slot, tags both "Finish" and asks
 * the manager for the next question; a mismatch sends the card back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class answerText_add_fractions_on_numberline : MonoBehaviour
{

    public Text upText1;
    public Text upText2;
    public Text downText1;
    public Text downText2;
    public Text ansText;
    private Vector3 screenPosition;
    private Vector3 offset;
    public GameObject questionBox;
    private Animator anim;
    private GameObject obj;
    private bool touch;
    public GameObject currentSelectedObject;
    public GameObject currentClickedObject;
    public bgManager_add_fractions_on_numberline GameInstance;
    /// <summary>
    /// Shared list from the manager whose tags act as state: "GameController" means the slot can be
    /// targeted, "1" means blocked while a card touches a slot, and "Finish" means answered.
    /// </summary>
    private List<GameObject> myClips;
    private validationValues_add_fractions_on_numberline valuesAssign;
    public Vector3 orgPos;
    public GameObject right_mc;
    public GameObject wrong_mc;
    private bool onDrag;
    public AudioClip wrong;
    public AudioClip correct;
    private AudioSource source;
    public bgManager_add_fractions_on_numberline bgManager;
    private bool collide;
    public AudioClip colllisionSound;
    public bool clipDown;
    public RectTransform clipTransform;

    public GameObject question_clip_known;
    private GameObject clone;
    // Use this for initialization
    void Start()
    {
        myClips = GameInstance.questionClips;
        clipTransform.SetAsLastSibling();
        source = GetComponent<AudioSource>();
    }

    void OnMouseDown()
    {
        // Recorded on every press, so a wrong drop or a drop away from any slot returns the card
        // here.
        orgPos = gameObject.transform.position;
        currentClickedObject = this.gameObject;
        if (this.gameObject.tag != "Finish" && GameInstance.helpSet == false)
        {
            if (Input.GetMouseButtonDown(0))
            {
                screenPosition = Camera.main.WorldToScreenPoint(transform.position);

                // The offset keeps the grabbed point under the cursor, and screenPosition.z keeps
                // the card at its own depth from the camera.
                offset = transform.position - Camera.main.ScreenToWorldPoint(
                    new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPosition.z));

                // Drawn above the other cards while dragged; OnMouseUp puts both orders back to 2.
                this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 3;
                gameObject.GetComponentInChildren<Canvas>().sortingOrder = 3;
            }
        }
    }
    void OnMouseDrag()
    {
        if (this.gameObject.tag != "Finish" && GameInstance.helpSet == false)
        {
            Vector3 curPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPosition.z);

            Vector3 curPoint = Camera.main.ScreenToWorldPoint(curPosition) + offset;

            transform.position = curPoint;
        }
    }

    void OnMouseUp()
    {
        this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 2;
        gameObject.GetComponentInChildren<Canvas>().sortingOrder = 2;
        if (this.gameObject.tag != "Finish" && GameInstance.helpSet == false)
        {
            onDrag = false;
            // Set only by OnCollisionStay2D and cleared by OnCollisionExit2D, so null means the
            // card was released away from every slot.
            if (currentSelectedObject != null)
            {
                valuesAssign = currentSelectedObject.GetComponent<validationValues_add_fractions_on_numberline>();
                // Plain string equality on all four pairs, so "2" and "02" count as different.
                if (upText1.text == valuesAssign.Value1 &&
                    upText2.text == valuesAssign.Value2 &&
                    downText1.text == valuesAssign.Value3 &&
                    downText2.text == valuesAssign.Value4)
                {
                    showCorrectAnswer();
                    GameInstance.checkNextQuestion();
                }
                else
                {
                    showWrongAnswer();
                }
            }
            else
            {
                this.gameObject.transform.position = orgPos;
            }

        }
    }

    void showCorrectAnswer()
    {
        Vector3 answerHolderPos = currentSelectedObject.transform.position;
        // The card settles 0.22 world units below the slot's centre.
        answerHolderPos.y = currentSelectedObject.transform.position.y - 0.22f;
        this.gameObject.transform.position = answerHolderPos;
        currentSelectedObject.tag = "Finish";
        this.gameObject.tag = "Finish";
        anim = currentSelectedObject.GetComponent<Animator>();
        anim.SetInteger("transition", 0);

        this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 2;
        // Restores "1"-tagged clips to "GameController" so the remaining slots can be targeted
        // again. The feedback restart runs on each pass, and each restart cancels the one before
        // it, so only one one-second timer is left.
        for (int j = 0; j < myClips.Count; j++)
        {
            if (myClips[j].tag == "1")
            {
                myClips[j].tag = "GameController";
            }

            StopAllCoroutines();
            wrong_mc.SetActive(false);
            right_mc.SetActive(true);
            StartCoroutine(rightAnimation());
        }

        if (speaker_and_music_Controller_Script_faonadd.speakerHit == false)
        {
            source.PlayOneShot(correct, 1f);
        }
    }

    void showWrongAnswer()
    {
        this.gameObject.transform.position = orgPos;
        StopAllCoroutines();
        wrong_mc.SetActive(true);
        right_mc.SetActive(false);
        StartCoroutine(wrongAnimation());
        if (speaker_and_music_Controller_Script_faonadd.speakerHit == false)
        {
            source.PlayOneShot(wrong, 1f);
        }
    }

    /// <summary>
    /// Runs every physics step during contact. Because the slot is retagged "1", the block runs
    /// once per contact, and the collide flag keeps the sound to one play.
    /// </summary>
    void OnCollisionStay2D(Collision2D others)
    {
        if (others.gameObject.tag == "GameController")
        {
            if (collide == false)
            {
                collide = true;
                if (speaker_and_music_Controller_Script_faonadd.speakerHit == false)
                {
                    source.PlayOneShot(colllisionSound, 1f);
                }
            }
            currentSelectedObject = others.gameObject;
            others.gameObject.tag = "1";
            anim = others.gameObject.GetComponent<Animator>();
            anim.SetInteger("transition", 1);
            resetAllOtherGameObjects();
        }
    }

    void resetAllOtherGameObjects()
    {
        for (int j = 0; j < myClips.Count; j++)
        {
            if (myClips[j].tag == "GameController")
            {
                myClips[j].tag = "1";
            }
        }
    }

    /// <summary>
    /// Resets the Animator of whatever object was left, clears the target and makes the blocked
    /// clips targetable again.
    /// </summary>
    void OnCollisionExit2D(Collision2D others)
    {
        anim = others.gameObject.GetComponent<Animator>();
        anim.SetInteger("transition", 0);
        collide = false;
        currentSelectedObject = null;

        for (int j = 0; j < myClips.Count; j++)
        {
            if (myClips[j].tag == "1")
            {
                myClips[j].tag = "GameController";
            }
        }
    }
   
    /// <summary>
    /// Hides the tick after one second. The StopAllCoroutines call before each start keeps an older
    /// timer from hiding newer feedback early.
    /// </summary>
    IEnumerator rightAnimation()
    {
        yield return new WaitForSeconds(1f);
        right_mc.SetActive(false);

    }

    IEnumerator wrongAnimation()
    {
        yield return new WaitForSeconds(1f);
        wrong_mc.SetActive(false);

    }
}
