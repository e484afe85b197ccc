/*
 * Drives the bear character's animations and the aim indicator, handles the throwing of fruit
 * balls, and picks which fruit name comes next. Each Update frame runs the idle and waiting
 * timers, then schedules fruit creation through the attached CustomTimer. It then handles drag,
 * aim and release from mouse and single-touch input. Outside Arcade mode fruit names come in order
 * from _array and a preview fruit is kept; in Arcade they come from queued power names, from
 * fruits on screen or from a random pick. The fruit manager drives level flow through
 * setAnimatioByFruitManager, while setDanceAnimation ends a round and destroy resets the handler.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/*
    This class handles all the animation in our game. It sets animation on character and decides its animation based on the touch and fruit creation. 
    All the fruits are generated from here.
*/

public class AnimationHandler : MonoBehaviour
{
    public GameObject _bearObj;
    public GameObject _dotPrefab;
    public GameObject _indicator;
    public Camera _cam;

    /// <summary>
    /// Fruit names used in order outside Arcade mode; miCount is the 1-based position of the last
    /// name handed out.
    /// </summary>
    public List<string> _array = new List<string>();
    /// <summary>
    /// Queue of names served first, oldest first, in Arcade mode before any fruit on screen is
    /// sampled.
    /// </summary>
    public List<string> _arrPower = new List<string>();
    
    public GamePlayBtnHandler _gamePlayBtnHandler;

    public FriutManager _manager;
    public XML_Csharp _xmlCsharp;

    bool mbInitialize = false;
    bool mbDrag = false;
    bool mbRelease = false;
    bool mbCreateFruit = false;
    changeTexture mchangeTexture;

    int miCount = 0;
    /// <summary>
    /// Code of the bear's current pose: 0 after Win or Throw, 1 to 5 the aim poses, 6 Idle, 7
    /// Waiting that follows Idle; aim poses and Idle are only cross-faded when this code changes.
    /// </summary>
    int miAnimation = 0;

    float mfWaitingCount = 0;
    bool mbWaiting = true;
    /// <summary>
    /// True while a non-idle clip should keep playing; the idle block in Update only runs once it
    /// is false.
    /// </summary>
    bool mbAnimation = false;

    /// <summary>
    /// Delay before the next fruit, in sixtieths of a second: 85 gives about 1.42 s, 2 gives about
    /// 0.033 s.
    /// </summary>
    int miCreateBallFruit = 0;

    public bool _bSiftFruits = false;

    public GuiHandler mobjGuiHandler;

    GameObject[] marrObjects = new GameObject[7];
    
    void Start()
    {   
        _indicator.SetActive (false);
        mchangeTexture = _indicator.GetComponent<changeTexture>();
        miCreateBallFruit = 85;
    }
    
    /// <summary>
    /// Requests the first fruit with the long delay; Update calls it while mbInitialize is false.
    /// </summary>
    void  Init()
    {
        mbCreateFruit = true;
        miCreateBallFruit = 85;
    }
    
    public void setIndicatorColor(string fruit)
    {
        mchangeTexture.setIndicatorColor (fruit);
    }
    
    /// <summary>
    /// Timer callback that creates fruit at (0, -1.5, -1). Outside Arcade the current fruit is
    /// built from the sequence only when no preview exists, and a new preview is then built from
    /// the following entry, so the first call consumes two entries and later calls one. Arcade
    /// builds only the current fruit.
    /// </summary>
    void  generateBallFruit()
    {
        if (_gamePlayBtnHandler && !_gamePlayBtnHandler._bGameStart) {
            _gamePlayBtnHandler._bGameStart = true;
        }
        mbAnimation = false;
        string playmode = PlayerPrefs.GetString ("playMode");
        if (playmode != "Arcade") {
            if (!_manager.getNextFruit ()) {
                string fruitName = getString ();
                string tag = getTag (fruitName);
                _manager.createBallFruit (fruitName, tag, new Vector3 (0f, -1.5f, -1f));
            }
            string nextFruitName = getString ();
            _manager.createNextBallFruit (nextFruitName, "nextFruit");
        } else {
            string fruitName = getString ();
            string tag = getTag (fruitName);
            _manager.createBallFruit (fruitName, tag, new Vector3 (0f, -1.5f, -1f));
        }
    }
    
    /// <summary>
    /// Responds to event codes from the fruit manager: 4 schedules the next fruit after 2/60 s, 5
    /// ends a level, and other codes do nothing.
    /// </summary>
    public void setAnimatioByFruitManager(int animation)
    {
        if (animation == 4) {
            mbCreateFruit = true;
            miCreateBallFruit = 2;
        } else if (animation == 5) {
            _array.Clear();
            miCount = 0;
            string playMode = PlayerPrefs.GetString ("playMode");
            // Outside Arcade, a level that is a multiple of 5 (including 0) loads WorldScene and
            // skips the increment: level 10 leaves, level 11 becomes 12.
            if ((_xmlCsharp._iLevel % 5) == 0 && playMode != "Arcade") {
                Application.LoadLevel ("WorldScene");
                return;
            }
            if (playMode != "Arcade") {
                _xmlCsharp._iLevel++;
            }
            _xmlCsharp.Parse (7);
            _manager._bGenerateObsFruit = true;
            // In Arcade, if a fruit is still in play no new one is scheduled.
            if (playMode == "Arcade" && _manager.getBallFruit ()) {
                mbCreateFruit = false;
            } else {
                mbCreateFruit = true;
                miCreateBallFruit = 2;
            }
        }
    }

    /// <summary>
    /// Four power names get the tag powerBall; any other name, including null, gets 1.
    /// </summary>
    public string getTag(string fruitName)
    {
        if (fruitName == "pumpkin.png" || fruitName == "MultiColor.png" || fruitName == "RowCutter.png" || fruitName == "slicer.png") {
            return "powerBall";
        }
        return "1";
    }

    /// <summary>
    /// Returns the next fruit name. Outside Arcade it steps miCount through _array and wraps: with
    /// 3 entries and miCount at 3 it becomes 4, wraps to 1 and returns _array[0].
    /// </summary>
    string getString()
    {
        string playMode = PlayerPrefs.GetString ("playMode");
        if (playMode != "Arcade") {
            miCount++;
            if (miCount > _array.Count) {
                miCount = 1;
            }
            // Only reached with an empty _array, where miCount stays 1.
            if (miCount > _array.Count) {
                return "Grapes.png";
            }
            return _array [miCount - 1];
        }
        string fruitName = null;
        // Arcade takes queued names first, then the name of a fruit on screen, retrying until the
        // manager returns a non-null name.
        if (_arrPower.Count > 0) {
            fruitName = _arrPower [0];
            _arrPower.RemoveAt (0);
            return fruitName;
        }
        int count = 0;
        while (fruitName == null) {
            fruitName = _manager.getFruitStringOnScreen ();
            count++;
            // After 41 null results a random name is chosen; Random.Range with ints excludes 8, so
            // rand is 1 to 7.
            if (count > 40) {
                int rand = UnityEngine.Random.Range(1, 8);
                switch (rand) {
                    case 1 :
                    fruitName = "Tomato.png";
                    break;
                    case 2 :
                    fruitName = "Mango.png";
                    break;
                    case 3 :
                    fruitName = "Orange.png";
                    break;
                    case 4 :
                    fruitName = "Grapes.png";
                    break;
                    case 5 :
                    fruitName = "Leman.png";
                    break;
                    case 6 :
                    fruitName = "Apple.png";
                    break;
                    case 7 :
                    fruitName = "WoodApple.png";
                    break;
                    default :
                    fruitName = "Grapes.png";
                    break;
                }
                break;
            }
        }
        return fruitName;
    }

    /// <summary>
    /// Clears _bSiftFruits after the given seconds; it only runs when started as a coroutine.
    /// </summary>
    public IEnumerator setSiftFruitBooleanFalse(float time)
    {
        yield return new WaitForSeconds (time);
        _bSiftFruits = false;
    }
    
    void  Update()
    {
        // Idle timers: 2.5 s after an animation starts it is released to Idle, and after 5 s
        // without one the Waiting clip plays and the current fruit shrinks by 0.05 in x and y.
        if (mbWaiting) {
            mfWaitingCount += Time.deltaTime;
            if (mfWaitingCount > 2.5f && mbAnimation) {
                mbAnimation = false;
                mfWaitingCount = 0f;
            }
            if (mfWaitingCount > 5f && !mbAnimation) {
                // Moving 6 to 7 makes the idle block cross-fade Idle again once Waiting is
                // released.
                if (miAnimation == 6) {
                    miAnimation = 7;
                }
                mbAnimation = true;
                mfWaitingCount = 0f;
                _bearObj.GetComponent<Animation>() ["Waiting"].speed = 1.7f;
                _bearObj.GetComponent<Animation>().CrossFade ("Waiting");
                GameObject ballFruit = _manager.getBallFruit ();
                if (ballFruit) {
                    _manager.scaleBallFruit (new Vector3 (ballFruit.transform.localScale.x - 0.05f, ballFruit.transform.localScale.y - 0.05f, ballFruit.transform.localScale.z), 0, 0.4f);
                }
            }
        }
        if (miAnimation != 6 && !mbAnimation) {
            miAnimation = 6;
            _bearObj.GetComponent<Animation>() ["Idle"].speed = 0.9f;
            _bearObj.GetComponent<Animation>().CrossFade ("Idle");
        }

        // Generation of FruitBall
        if (mbCreateFruit) {
            mbCreateFruit = false;
            // Starting the timer before setting its callback still works, because CustomTimer only
            // calls it in a later Update once the duration has passed.
            GetComponent<CustomTimer> ()._duration = miCreateBallFruit / 60f;
            GetComponent<CustomTimer> ().Begin ();
            GetComponent<CustomTimer> ()._callBackFunction = generateBallFruit;
        }
        // Initial animation
        if (!mbInitialize) {
            // This block runs after the fruit block, so the request set by Init starts its timer
            // on the next frame; Win plays with mbAnimation set, so Idle waits for the 2.5 s
            // release.
            Init ();
            mbInitialize = true;
            miAnimation = 0;
            mbAnimation = true;
            _bearObj.GetComponent<Animation>() ["Win"].speed = 0.9f;
            _bearObj.GetComponent<Animation>().CrossFade ("Win");
        }
        // Draw and Release animation
        if (_manager._bDragable && !mbDrag && Input.touchCount <= 1) {
            // Dragging starts as soon as the manager marks the fruit draggable, not on a press.
            mbDrag = true;
            _indicator.SetActive (true);
        }
        // While _bSiftFruits is set, a release only ends the drag without a throw.
        if (Input.GetMouseButtonUp (0) && mbDrag && Input.touchCount == 1 && _bSiftFruits) {
            mbDrag = false;
            mbWaiting = true;
            mfWaitingCount = 0f;
            _indicator.SetActive (false);
        }
        if (Input.GetMouseButtonUp (0) && mbDrag && Input.touchCount <= 1 && !_bSiftFruits) {//if button up
            _indicator.SetActive (false);
            mbDrag = false;
            mbWaiting = true; 
            mfWaitingCount = 0f;
            for (int i = 0; i < marrObjects.Length; i++) {
                if (marrObjects [i] != null) {
                    GameObject.DestroyObject (marrObjects [i]);
                    marrObjects [i] = null;
                }
            }

            GameObject ballFruit = _manager.getBallFruit();
            
            // A throw needs a fruit and a valid aim on the last aiming frame.
            if (!ballFruit || !mbRelease) {
                return;
            }

            Vector3 pos1 = ballFruit.transform.position;
            Vector3 pos2 = _cam.ScreenToWorldPoint(Input.mousePosition);
            pos2.z = 0f;
            Vector2 dragStart = new Vector2(pos1.x, pos1.y);
            Vector2 dragEnd = new Vector2(pos2.x, pos2.y);
            // The force points away from the pointer with length 0.4: fruit at (0, -1.5) and
            // pointer at (1, -2.5) give (-0.28, 0.28). With the pointer above the fruit it points
            // toward the pointer instead: pointer at (1, 0) gives (0.22, 0.33).
            Vector2 dragForce = (dragStart - dragEnd).normalized * 0.4f;
            if (pos2.y > pos1.y)
                dragForce = (dragEnd-dragStart).normalized * 0.4f; 
           
            miAnimation = 0;
            mbAnimation = true;

            _manager.dragBallFruitDown(new Vector3(dragForce.x, dragForce.y, 0f));
            
            _bearObj.GetComponent<Animation>()["Throw"].speed = 1.9f;
            _bearObj.GetComponent<Animation>().CrossFade("Throw");
        }
        else if (mbDrag && Input.touchCount <= 1) {  
            // Aiming runs each frame while dragging without a release.
            GameObject ballFruit = _manager.getBallFruit ();
            
            if (!ballFruit) {
                _indicator.SetActive (false);
                return;
            }
            Vector3 pos1 = ballFruit.transform.position;
            Vector3 pos2 = _cam.ScreenToWorldPoint(Input.mousePosition);
            pos2.z = 0;
            Vector2 dragStart = new Vector2(pos1.x, pos1.y);
            Vector2 dragEnd = new Vector2(pos2.x, pos2.y);

            Vector2 dragForce = (dragStart - dragEnd);
            // Angle between straight down and the fruit-minus-pointer vector, from 0 to 180: a
            // pointer straight below the fruit gives 180, straight above gives 0.
            float angle = Vector2.Angle(new Vector2(0f, -1f), dragForce);
            // A pointer off screen, or an angle between 60 and 120 (a mostly sideways pull), hides
            // the indicator and blocks the throw.
            if (Input.mousePosition.x < 0 || Input.mousePosition.x > Screen.width || Input.mousePosition.y < 0 || Input.mousePosition.y > Screen.height || (angle < 120f && angle > 60f)) {
                _indicator.SetActive (false);
                mbRelease = false;
                
                if (miAnimation != 6 && !mbAnimation) {
                    miAnimation = 6;
                    _bearObj.GetComponent<Animation>()["Idle"].speed = 0.75f;
                    _bearObj.GetComponent<Animation>().CrossFade("Idle");
                }
            }
            else {
                int side = 1;
                if(pos2.x < 0f)
                    side = -1;
                _indicator.SetActive (true);
                mbRelease = true;
                // degree is the tilt from vertical: 180 - angle below the fruit, -angle above it.
                // A pointer at (1, -2.5) with the fruit at (0, -1.5) gives angle 135 and degree
                // 45, and side 1 rotates the indicator to 45.
                float degree = 180f - angle;
                if(pos2.y > pos1.y)
                    degree = -angle;
                _indicator.transform.rotation = Quaternion.Euler(_indicator.transform.rotation.x, _indicator.transform.rotation.y , degree*side);
                // Above the fruit the degree is made positive and x mirrored, so the same brackets
                // serve both halves.
                if (degree < 0f) {
                    degree = -degree;
                    pos2.x = -pos2.x;
                }
                // Brackets of 36-60, 12-36 and 0-12 degrees select the poses, split left and right
                // by the sign of x except for middle; the example above, 45 with x positive,
                // selects CornerLeft.
                if(degree < 60f && degree >= 36f && pos2.x > 0 && miAnimation != 1){
                    miAnimation = 1;
                    _bearObj.GetComponent<Animation>()["CornerLeft"].speed = 0.22f;
                    _bearObj.GetComponent<Animation>().CrossFade("CornerLeft");
                }
                else if(degree < 36f && degree >= 12f && pos2.x > 0 && miAnimation != 2){
                    miAnimation = 2;
                    _bearObj.GetComponent<Animation>()["Left"].speed = 0.22f;
                    _bearObj.GetComponent<Animation>().CrossFade("Left");
                }
                else if(degree < 12f && degree >= 0 && miAnimation != 3){
                    miAnimation = 3;
                    _bearObj.GetComponent<Animation>()["middle"].speed = 0.22f;
                    _bearObj.GetComponent<Animation>().CrossFade("middle");
                }
                else if(degree < 36f && degree >= 12f && pos2.x < 0 && miAnimation != 4){
                    miAnimation = 4;
                    _bearObj.GetComponent<Animation>()["right"].speed = 0.22f;
                    _bearObj.GetComponent<Animation>().CrossFade("right");
                }
                else if(degree < 60f && degree >= 36f && pos2.x < 0 && miAnimation != 5){
                    miAnimation = 5;
                    _bearObj.GetComponent<Animation>()["CornerRight"].speed = 0.22f;
                    _bearObj.GetComponent<Animation>().CrossFade("CornerRight");
                }
            }
        }
        // Tapping a power fruit before the current fruit is thrown (no Rigidbody yet) gives the
        // preview the tapped name. The current fruit is rebuilt as the next fruit, and the
        // sequence steps back one. Arcade has no preview, so there a tap changes nothing.
        if(Input.GetMouseButtonDown(0) && Input.touchCount <= 1){
			GameObject drag = _manager.getBallFruit();         
            if (drag && !drag.GetComponent<Rigidbody>()) {
                RaycastHit hit;
                Ray ray = _cam.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
                    GameObject hitObj = hit.collider.gameObject;
                    if(hitObj.tag == "powerFruit" && _manager.getNextFruit()){
                        // A chainHook tap is ignored unless the manager's isHooneyOnString returns
                        // true.
                        if (hitObj.name == "chainHook.png" && !_manager.isHooneyOnString()) {
                            return;
                        }
                        GameObject next = _manager.getNextFruit();
                        next.name = hitObj.name;
                        miCount--;
                        string name = drag.name;
                        drag.GetComponent<SpriteData>().removeSprite();
                        UnityEngine.Object.Destroy(drag);
                        _manager.createNextBallFruit(name, "nextFruit");
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Removes the current fruit and plays an end-of-round clip by score. Beating the stored
    /// HighScore is checked first, so it wins over the bands below; otherwise under 7000 fails,
    /// 7000-14999 is medium, 15000-24999 high, and 25000 and up plays Dance. Score 12000 with high
    /// score 20000 plays DanceMedium.
    /// </summary>
    public void setDanceAnimation()
    {
        _indicator.SetActive (false);
        GameObject ballFruit = _manager.getBallFruit();
        if (ballFruit) {
            ballFruit.GetComponent<SpriteData>().removeSprite();
            UnityEngine.Object.Destroy(ballFruit);
        }
        int score = _manager.getScore();
        int highScore = PlayerPrefs.GetInt("HighScore");
        if (score > highScore) {
            _bearObj.GetComponent<Animation>()["DanceHighScore"].speed = 0.9f;
            _bearObj.GetComponent<Animation>().CrossFade("DanceHighScore");
            // A sound setting of 0, which is also what GetInt returns for a missing key, enables
            // the effect clip.
            if (PlayerPrefs.GetInt("sound") == 0) {
                Camera.main.transform.GetComponent<AudioSource>().clip = mobjGuiHandler._audioEffect [8];
                Camera.main.transform.GetComponent<AudioSource>().Play();
            }
        } else if (score < 7000) {
            _bearObj.GetComponent<Animation>()["Fail"].speed = 0.9f;
            _bearObj.GetComponent<Animation>().CrossFade("Fail");
            if (PlayerPrefs.GetInt("sound") == 0) {
                Camera.main.transform.GetComponent<AudioSource>().clip = mobjGuiHandler._audioEffect [3];
                Camera.main.transform.GetComponent<AudioSource>().Play();
            }
        } else if (score >= 7000 && score < 15000) {
            _bearObj.GetComponent<Animation>()["DanceMedium"].speed = 0.9f;
            _bearObj.GetComponent<Animation>().CrossFade("DanceMedium");
            if (PlayerPrefs.GetInt("sound") == 0) {
                Camera.main.transform.GetComponent<AudioSource>().clip = mobjGuiHandler._audioEffect [3];
                Camera.main.transform.GetComponent<AudioSource>().Play();
            }
        } else if (score >= 15000 && score < 25000) {
            _bearObj.GetComponent<Animation>() ["DanceHigh"].speed = 0.9f;
            _bearObj.GetComponent<Animation>().CrossFade ("DanceHigh");
            if (PlayerPrefs.GetInt ("sound") == 0) {
                Camera.main.transform.GetComponent<AudioSource> ().clip = mobjGuiHandler._audioEffect [7];
                Camera.main.transform.GetComponent<AudioSource> ().Play ();
            }
        } else if (score >= 25000) {
            _bearObj.GetComponent<Animation>() ["Dance"].speed = 0.9f;
            _bearObj.GetComponent<Animation>().CrossFade ("Dance");
            if (PlayerPrefs.GetInt ("sound") == 0) {
                Camera.main.transform.GetComponent<AudioSource> ().clip = mobjGuiHandler._audioEffect [3];
                Camera.main.transform.GetComponent<AudioSource> ().Play ();
            }
        }
    }
    
    /// <summary>
    /// Returns the handler to its start state; with mbInitialize false, the next Update replays Win
    /// and schedules a fruit after 85/60 s.
    /// </summary>
    public void destroy()
    {
        _indicator.SetActive (false);
        mbDrag = false;
        mbRelease = false;
        mbCreateFruit = false;
        mbInitialize = false;
        miCount = 0;
        miAnimation = 0;
        mbWaiting = true;
        mfWaitingCount = 0f;
        mbAnimation = false;
        _array.Clear ();
        _arrPower.Clear ();
    }
}
