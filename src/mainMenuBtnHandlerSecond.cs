/*
 * Drives a main-menu screen. Start builds persistent GUI objects from prefabs: money and level
 * labels, a description panel, and five power-up buttons, each shown locked or unlocked by the
 * stored level. Update refills lives from a stored next-life timestamp and swaps the description
 * image to match the button under the pointer. Power-up presses charge money from PlayerPrefs at
 * once. The amount read in Start is written back whenever the player leaves for any screen except
 * gameplay, so only a Play press keeps the spending. Start must run before any press, because it
 * sets mobjGuiHandler, the slot positions and that money snapshot.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class mainMenuBtnHandlerSecond : GUIItemsManager
{
    public delegate void callBackDelegate();
    public GameObject _moneyRemain;
    public GameObject _lifeRemain;
    public GameObject _lifeBar;
    public GameObject _levelUp;

    public GameObject _descriptionText;

    public GameObject _minuteRemain;
    public GameObject _secondRemain;

    public GameObject _pumpkinUnLock;

    /// <summary>
    /// Locked and unlocked prefabs come in pairs. Start instantiates the unlocked one when levelUp
    /// reaches its threshold and the locked one otherwise. Only unlocked copies get a click
    /// callback.
    /// </summary>
    public GameObject timerLock;
    public GameObject timerUnLock;

    public GameObject multicolorLock;
    public GameObject multicolorUnLock;

    public GameObject slicerLock;
    public GameObject slicerUnLock;

    public GameObject rowCutterLock;
    public GameObject rowCutterUnLock;
    public callBackDelegate callBack;

    /// <summary>
    /// Destroyed before each screen change. Nothing in this class assigns it, so those checks only
    /// act if it is set from outside.
    /// </summary>
    private GameObject lifeBar;
    private GuiHandler mobjGuiHandler;
    /// <summary>
    /// Horizontal spacing between neighbouring buttons, taken as the second button's position minus
    /// the first. The left and right scrolling methods move buttons by its x part.
    /// </summary>
    private Vector3 mvSlide;
    /// <summary>
    /// Positions of the five button slots, captured in Start. createSelectedPowerUp places chosen
    /// power-up icons just above them.
    /// </summary>
    private Vector3 mvFirstPowerPos;
    private Vector3 mvSecondPowerPos;
    private Vector3 mvThirdPowerPos;
    private Vector3 mvFourthPowerPos;
    private Vector3 mvFifthPowerPos;
    /// <summary>
    /// True while the matching display slot (mobjPower1 to mobjPower5) holds a chosen power-up.
    /// Slots fill in the order power-ups are picked, not by which power-up they are.
    /// </summary>
    private bool mbPowerFirst;
    private bool mbPowerSecond;
    private bool mbPowerThird;
    private bool mbPowerFourth;
    private bool mbPowerFifth;
    /// <summary>
    /// Flipped by each power-up's click handler. When true, the next press is allowed even without
    /// enough money, so a selection can always be removed.
    /// </summary>
    private bool mbIsPumbkinPresent;
    private bool mbIsTimerPresent;
    private bool mbIsColorPresent;
    private bool mbIsRowcutPresent;
    private bool mbIsSlicerPresent;
    /// <summary>
    /// Vertical offset added to a slot position when a chosen power-up icon is placed above its
    /// button.
    /// </summary>
    private float mfSiftUp;

    /// <summary>
    /// Prefabs copied into a display slot when the matching unlocked button is pressed. Copies keep
    /// the prefab's name, and that name is how a second press finds and removes them.
    /// </summary>
    public GameObject _pumpkin;
    public GameObject _timer;
    public GameObject _multicolor;
    public GameObject _slicer;
    public GameObject _rowcutter;


    /// <summary>
    /// Display slots for chosen power-ups. They are read on Play to tell the GUI handler which
    /// powers were selected.
    /// </summary>
    private GameObject mobjPower1;
    private GameObject mobjPower2;
    private GameObject mobjPower3;
    private GameObject mobjPower4;
    private GameObject mobjPower5;

    private GameObject mobjDescriptionText;

    private int levelUp;
    /// <summary>
    /// Number of the description image currently shown: 1 to 5 for a button and 6 for the default.
    /// Update uses it to avoid setting the same texture every frame.
    /// </summary>
    private int selectedText;
    /// <summary>
    /// Money read in Start. reSetScore writes it back, undoing every purchase made on this visit.
    /// </summary>
    private int moneyRemain;

    /// <summary>
    /// setDescriptionImage indexes this from 0 to 9, so it needs at least ten textures.
    /// </summary>
    public Texture2D[] _descriptionImage;

    private GameObject mobjMinute;
    private GameObject mobjSecond;
    private int miDescriptionFontSize = 50;

    public GameObject _objLifeRemain;
    public GameObject _SettingsBtn;
    public GameObject _SoundButton;

    /// <summary>
    /// Set to true once the entry animation completes.
    /// </summary>
    private bool DeviceBack = false;
 
    /// <summary>
    /// Button objects in creation order: pumpkin, timer, multicolor, slicer, rowcutter. A list
    /// index plus one equals the button's tag until the scrolling methods retag them.
    /// </summary>
    private List<GameObject> marrObjPower = new List<GameObject>();

    private DateTime dtBonusTime;
    public string Timer;
    public GUIText nexthoneytime;

    private void Start()
    {
        // Init runs first so the base manager is ready before child objects are created and
        // registered.
        Init();

        Destroy(GameObject.Find("loadingBar(Clone)"));
        
        // Asks the platform layer for a bottom banner ad each time the menu opens.
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);

        // A value of 2 is what onShopBtnClicked stores after ads are removed. In that case the
        // remove-ads button is hidden on later visits.
        if (PlayerPrefs.GetInt("HoneyQuestAds") == 2)
        {
            if (GameObject.Find("RemoveAdds") != null)
            {
                GameObject.Find("RemoveAdds").SetActive(false);
            }
        }

        mfSiftUp = 0.13f;
       
        // The GUI handler gets a back-reference to this menu. destroyPowerObject clears it before
        // the screen changes.
        mobjGuiHandler = _screenManager.GetComponent<GuiHandler>();
        mobjGuiHandler._mainMenuHandler = this;

       
        // The build type decides which one of the settings button and the sound button is visible.
        if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithAlphonso)
        {
            _SettingsBtn.SetActive(true);
            _SoundButton.SetActive(false);
        }
        else
        {
            _SettingsBtn.SetActive(false);
            _SoundButton.SetActive(true);
        }



        if (_moneyRemain != null)
        {
            GameObject objectMoneyRemain = (GameObject)Instantiate(_moneyRemain);
            _screenManager.AddPersistantObject(objectMoneyRemain);

            // The same read also serves as the snapshot used by reSetScore.
            moneyRemain = PlayerPrefs.GetInt("moneyRemain");
            string score = "" + moneyRemain;
            objectMoneyRemain.GetComponent<GUIText>().text = score;
            
            
        }
        _objLifeRemain.GetComponent<GUIText>().text = "" + PlayerPrefs.GetInt("lifeRemain");

    
        if (_levelUp != null)
        {
            GameObject objLevel = (GameObject)Instantiate(_levelUp);
            _screenManager.AddPersistantObject(objLevel);
            int level = PlayerPrefs.GetInt("levelUp");
            string levelStr = "" + level;
            objLevel.GetComponent<GUIText>().text = levelStr;
            // Level achievements fire only when the stored level equals 5, 8 or 15 exactly. A
            // one-time pref flag keeps each from being reported twice.
            if (level == 5)
            {
                if (PlayerPrefs.GetInt("reachLevel5") == 0)
                {
                    PlayerPrefs.SetInt("reachLevel5", 1);
                    mobjGuiHandler.setAchiveMent("26");
                }
            }
            if (level == 8)
            {
                if (PlayerPrefs.GetInt("reachLevel8") == 0)
                {
                    PlayerPrefs.SetInt("reachLevel8", 1);
                    mobjGuiHandler.setAchiveMent("27");
                }
            }
            if (level == 15)
            {
                if (PlayerPrefs.GetInt("reachLevel15") == 0)
                {
                    PlayerPrefs.SetInt("reachLevel15", 1);
                    mobjGuiHandler.setAchiveMent("28");
                }
            }
        }

        if (_descriptionText != null)
        {
            mobjDescriptionText = (GameObject)Instantiate(_descriptionText);
            _screenManager.AddPersistantObject(mobjDescriptionText);
        }

        // levelUp drives every locked or unlocked choice below, and it is also used by the
        // description methods.
        levelUp = PlayerPrefs.GetInt("levelUp");
       

        // The pumpkin has no level gate and always takes slot 1. Its tag "1" marks the slot
        // position that Update and the scroll methods work with.
        if (_pumpkinUnLock != null)
        {
            GameObject firstPowerUp;
            firstPowerUp = (GameObject)Instantiate(_pumpkinUnLock);
            firstPowerUp.GetComponent<GUIItemButton>()._CallBack = onPumpkinBtnClicked;
            _screenManager.AddPersistantObject(firstPowerUp);
            firstPowerUp.tag = "1";
            mvFirstPowerPos = firstPowerUp.transform.position;
            marrObjPower.Add(firstPowerUp);
        }

        // Timer unlocks at level 3, multicolor at 5, slicer at 7 and rowcutter at 10. For each
        // one, the first visit at or above its threshold also reports an unlock achievement.
        if (timerUnLock != null && levelUp >= 3)
        {
            GameObject secondPowerUp;
            secondPowerUp = (GameObject)Instantiate(timerUnLock);
            secondPowerUp.GetComponent<GUIItemButton>()._CallBack = onTimerBtnClicked;
            _screenManager.AddPersistantObject(secondPowerUp);
            secondPowerUp.tag = "2";
            mvSecondPowerPos = secondPowerUp.transform.position;
            marrObjPower.Add(secondPowerUp);
            if (PlayerPrefs.GetInt("UnlockTimer") == 0)
            {
                PlayerPrefs.SetInt("UnlockTimer", 1);
                mobjGuiHandler.setAchiveMent("23");
            }
        }

        if (timerLock != null && levelUp < 3)
        {
            GameObject secondPowerUp;
            secondPowerUp = (GameObject)Instantiate(timerLock);
            _screenManager.AddPersistantObject(secondPowerUp);
            secondPowerUp.tag = "2";
            mvSecondPowerPos = secondPowerUp.transform.position;
            marrObjPower.Add(secondPowerUp);
        }

        if (multicolorUnLock != null && levelUp>=5)
        {
            GameObject thirdPowerUp;
            thirdPowerUp = (GameObject)Instantiate(multicolorUnLock);
            thirdPowerUp.GetComponent<GUIItemButton>()._CallBack = onMultiColorBtnClicked;
            _screenManager.AddPersistantObject(thirdPowerUp);
            thirdPowerUp.tag = "3";
            mvThirdPowerPos = thirdPowerUp.transform.position;
            marrObjPower.Add(thirdPowerUp);
            if (PlayerPrefs.GetInt("UnlockMultiColor") == 0)
            {
                PlayerPrefs.SetInt("UnlockMultiColor", 1);
                mobjGuiHandler.setAchiveMent("22");
            }
        }
        if (multicolorLock != null && levelUp < 5)
        {
            GameObject thirdPowerUp;
            thirdPowerUp = (GameObject)Instantiate(multicolorLock);
            _screenManager.AddPersistantObject(thirdPowerUp);
            thirdPowerUp.tag = "3";
            mvThirdPowerPos = thirdPowerUp.transform.position;
            marrObjPower.Add(thirdPowerUp);
        }

        if (slicerUnLock != null && levelUp >= 7)
        {
            GameObject fourthPowerUp;
            fourthPowerUp = (GameObject)Instantiate(slicerUnLock);
            fourthPowerUp.GetComponent<GUIItemButton>()._CallBack = onSlicerBtnClicked;
            _screenManager.AddPersistantObject(fourthPowerUp);
            fourthPowerUp.tag = "4";
            mvFourthPowerPos = fourthPowerUp.transform.position;
            marrObjPower.Add(fourthPowerUp);
            if (PlayerPrefs.GetInt("UnlockSlicer") == 0)
            {
                PlayerPrefs.SetInt("UnlockSlicer", 1);
                mobjGuiHandler.setAchiveMent("24");
            }
        }
        if (slicerLock != null && levelUp < 7)
        {
            GameObject fourthPowerUp;
            fourthPowerUp = (GameObject)Instantiate(slicerLock);
            _screenManager.AddPersistantObject(fourthPowerUp);
            fourthPowerUp.tag = "4";
            mvFourthPowerPos = fourthPowerUp.transform.position;
            marrObjPower.Add(fourthPowerUp);
        }

        if (rowCutterUnLock != null && levelUp >= 10)
        {
            GameObject fifthPowerUp;
            fifthPowerUp = (GameObject)Instantiate(rowCutterUnLock);
            fifthPowerUp.GetComponent<GUIItemButton>()._CallBack = onRowCutterBtnClicked;
            _screenManager.AddPersistantObject(fifthPowerUp);
            fifthPowerUp.tag = "5";
            mvFifthPowerPos = fifthPowerUp.transform.position;
            marrObjPower.Add(fifthPowerUp);
            if (PlayerPrefs.GetInt("UnlockRowCutter") == 0)
            {
                PlayerPrefs.SetInt("UnlockRowCutter", 1);
                mobjGuiHandler.setAchiveMent("25");
            }
        }

        if (rowCutterLock != null && levelUp < 10)
        {
            GameObject fifthPowerUp;
            fifthPowerUp = (GameObject)Instantiate(rowCutterLock);
            _screenManager.AddPersistantObject(fifthPowerUp);
            fifthPowerUp.tag = "5";
            mvFifthPowerPos = fifthPowerUp.transform.position;
            marrObjPower.Add(fifthPowerUp);
        }


        // Both positions are set only if the pumpkin prefab and one of the timer prefabs exist;
        // otherwise the zero default is used.
        mvSlide = mvSecondPowerPos - mvFirstPowerPos;

        // Switches the background music to the first clip only if it is not already playing that
        // clip. It starts playback only when the "sound" pref is 0.
        if (mobjGuiHandler._objBackGroundSound.transform.GetComponent<AudioSource>().clip != mobjGuiHandler._audio[0])
        {
            mobjGuiHandler._objBackGroundSound.transform.GetComponent<AudioSource>().clip = mobjGuiHandler._audio[0];
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                mobjGuiHandler._objBackGroundSound.transform.GetComponent<AudioSource>().Play();
            }
        }

        // At 10 or more lives no refill is pending, so the countdown shows zeros.
        if (PlayerPrefs.GetInt("lifeRemain") >= 10)
        {
            nexthoneytime.text = "00:00";
        }
    }
	
	
	
	/// <summary>
	/// Shows the life icon and starts the XP progress bar from the stored "Xp" value. The bar's own
	/// scaling is then applied to the bar object.
	/// </summary>
	public override void OnEntryAnimationCompleted()
	{
        DeviceBack = true;
		GameObject lifeBarMenu = transform.FindChild( "lifeBarMenu" ).gameObject;
		GameObject life = lifeBarMenu.transform.FindChild( "life" ).gameObject;
		life.SetActive( true );
		
		float xp = PlayerPrefs.GetFloat("Xp");
		
		lifeBarMenu.GetComponent<MenuProgressBarScript>().setProgressBarBegin( xp );
		
		lifeBarMenu.transform.localScale = lifeBarMenu.GetComponent<MenuProgressBarScript>().mScaling;
	}
	
	public override void OnExitAnimationCompleted(){}
	
	
    // Update is called once per frame
    void Update()
    {

        // Back or Escape quits the application only once the menu has settled, so a press during a
        // transition is ignored.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
            {
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty, null);
            }
        }



        // With no stored timestamp, the countdown just shows zeros. The key is never created in
        // this class.
        if (PlayerPrefs.HasKey("NextHoneyTime"))
        {
            // NextHoneyTime holds the moment the next life arrives.
            // While that moment is still ahead and lives are under 10, only the countdown is
            // shown.
            if ((DateTime.Now <= GetNextHoneyTime()) && (PlayerPrefs.GetInt("lifeRemain") < 10))
            {
                DateTime bonusTime = GetNextHoneyTime();
                // The subtraction gives a negative span while the target is ahead, so its parts
                // are negated. For example, 4 minutes 5 seconds ahead gives -4 and -5, shown as
                // "4:5" with no zero padding. Hours are not included, which fits the 15-minute
                // interval.
                TimeSpan dateDifference = DateTime.Now.Subtract(bonusTime);
                int minutes = dateDifference.Minutes;
                int seconds = dateDifference.Seconds;

                int minutesLeft = -minutes;
                int secondsLeft = -seconds;

                Timer = "" + minutesLeft + ":" + secondsLeft;
                nexthoneytime.text = Timer;
            }

            else if (DateTime.Now > GetNextHoneyTime())
            {
                dtBonusTime = DateTime.Now.AddMinutes(15);
                SetNextHoneyTime(dtBonusTime);
                int life = PlayerPrefs.GetInt("lifeRemain");
                // Timer refills stop at 10 lives. The label still gets the current count.
                if (life < 10)
                {
                    PlayerPrefs.SetInt("lifeRemain", ++life);
                }
                _objLifeRemain.GetComponent<GUIText>().text = "" + life;

                if (PlayerPrefs.GetInt("lifeRemain") >= 10)
                {
                    nexthoneytime.text = "00:00";
                }
            }
        }

        else
        {
            nexthoneytime.text = "00:00";
        }

        // Hover detection. Each button's GUITexture is hit-tested against the mouse position. The
        // description image follows the list index, not the tag. Any exception, such as a button
        // without a GUITexture, is swallowed.
        try
        {
            bool bReset = false;
            for (int i = 0; i < marrObjPower.Count; i++)
            {
                GameObject objButton = marrObjPower[i];

                // A destroyed or missing button ends Update for this frame, skipping the
                // default-image reset below.
                if (objButton == null)
                {
                    return;
                }
                string buttonTag = objButton.tag;
                if (objButton.GetComponent<GUITexture>().HitTest(Input.mousePosition, Camera.main))
                {
                    if (buttonTag == "1" || buttonTag == "2" || buttonTag == "3" || buttonTag == "4" || buttonTag == "5")
                    {

                        bReset = true;
                        // The same button is still under the pointer, so the texture is left
                        // alone. bReset is already true, so the default is not restored either.
                        if (selectedText == (i + 1))
                        {

                            break;
                        }
                        setDescriptionImage(i + 1);
                        selectedText = i + 1;
                    }
                }

            }
            // If nothing is hovered, the panel returns to the default image (number 6, texture
            // index 9), but only once.
            if (!bReset)
            {
                if (selectedText != 6)
                {
                    setDescriptionImage(6);
                }
                selectedText = 6;
            }
        }
        catch
        {

        }
    }


    public void SetNextHoneyTime(DateTime nextTime)
    {
        // The date is written with the current culture's default format. GetNextHoneyTime
        // parses it back with the same culture, so the two must stay matched.
        PlayerPrefs.SetString("NextHoneyTime", string.Empty + nextTime);
    }

    public DateTime GetNextHoneyTime()
    {
        // DateTime.Parse throws if the stored string cannot be read in the current culture. The
        // callers in Update are outside the try block.
        return DateTime.Parse(PlayerPrefs.GetString("NextHoneyTime"));
    }
        
    /// <summary>
    /// Returns true if any filled display slot holds an object with this name. Unity's bool
    /// conversion treats destroyed slots as empty.
    /// </summary>
    private bool isPowerUpAlreadyGenerated(string powerName)
    {
        if (mobjPower1)
        {
            if (powerName == mobjPower1.name)
            {
                return true;
            }
        }
        if (mobjPower2)
        {
            if (powerName == mobjPower2.name)
            {
                return true;
            }
        }
        if (mobjPower3)
        {
            if (powerName == mobjPower3.name)
            {
                return true;
            }
        }
        if (mobjPower4)
        {
            if (powerName == mobjPower4.name)
            {
                return true;
            }
        }
        if (mobjPower5)
        {
            if (powerName == mobjPower5.name)
            {
                return true;
            }
        }


        return false;

    }

    /// <summary>
    /// Charges (dir 0) or refunds (any other dir) the cost of the power-up with this tag. Costs are
    /// 200, 500, 750, 1000 and 1000 for tags "1" to "5". An unknown tag changes nothing but still
    /// refreshes the label.
    /// </summary>
    private void SetScoreText(string tag, int dir)
    {
        switch (tag)
        {
            case "1":
                if (dir == 0)
                {
                    PlayerPrefs.SetInt("moneyRemain", (PlayerPrefs.GetInt("moneyRemain") - 200));
                }
                else
                {
                    PlayerPrefs.SetInt("moneyRemain", (PlayerPrefs.GetInt("moneyRemain") + 200));
                }
                break;
            case "2":
                if (dir == 0)
                {
                    PlayerPrefs.SetInt("moneyRemain", (PlayerPrefs.GetInt("moneyRemain") - 500));
                }
                else
                {
                    PlayerPrefs.SetInt("moneyRemain", (PlayerPrefs.GetInt("moneyRemain") + 500));
                }
                break;
            case "3":
                if (dir == 0)
                {
                    PlayerPrefs.SetInt("moneyRemain", (PlayerPrefs.GetInt("moneyRemain") - 750));
                }
                else
                {
                    PlayerPrefs.SetInt("moneyRemain", (PlayerPrefs.GetInt("moneyRemain") + 750));
                }
                break;
            case "4":
                if (dir == 0)
                {
                    PlayerPrefs.SetInt("moneyRemain", (PlayerPrefs.GetInt("moneyRemain") - 1000));
                }
                else
                {
                    PlayerPrefs.SetInt("moneyRemain", (PlayerPrefs.GetInt("moneyRemain") + 1000));
                }
                break;
            case "5":
                if (dir == 0)
                {
                    PlayerPrefs.SetInt("moneyRemain", (PlayerPrefs.GetInt("moneyRemain") - 1000));
                }
                else
                {
                    PlayerPrefs.SetInt("moneyRemain", (PlayerPrefs.GetInt("moneyRemain") + 1000));
                }
                break;
        }

        // Instantiate appends "(Clone)", so this lookup finds the label made in Start only if the
        // money prefab is named MoneyRemain.
        GameObject objectMoneyRemain = GameObject.Find("MoneyRemain(Clone)");
        int score = PlayerPrefs.GetInt("moneyRemain");
        string scoreTxt = "" + score;
        objectMoneyRemain.GetComponent<GUIText>().text = scoreTxt;
    }

    /// <summary>
    /// Destroys every chosen power-up icon and clears the slot flags without refunding. Callers
    /// that leave without playing call reSetScore as well.
    /// </summary>
    private void destroyPowerObject()
    {
        mobjGuiHandler._mainMenuHandler = null;
        if (mobjPower1)
        {
            mbPowerFirst = false;
            Destroy(mobjPower1.gameObject);
            mobjPower1 = null;
        }
        if (mobjPower2)
        {
            mbPowerSecond = false;
            Destroy(mobjPower2.gameObject);
            mobjPower2 = null;
        }
        if (mobjPower3)
        {
            mbPowerThird = false;
            Destroy(mobjPower3.gameObject);
            mobjPower3 = null;
        }
        if (mobjPower4)
        {
            mbPowerFourth = false;
            Destroy(mobjPower4.gameObject);
            mobjPower4 = null;
        }
        if (mobjPower5)
        {
            mbPowerFifth = false;
            Destroy(mobjPower5.gameObject);
            mobjPower5 = null;
        }

    }

    /// <summary>
    /// Puts the pressed power-up into the first free slot and charges for it. If it is already in a
    /// slot, it is removed and refunded. Example with 1000 money: pumpkin goes to slot 1 (800),
    /// timer to slot 2 (300), and a second pumpkin press empties slot 1 (500).
    /// </summary>
    private void createSelectedPowerUp( GameObject obj, string tag)
    {

        if (!mbPowerFirst && !isPowerUpAlreadyGenerated(obj.name))
        {
            mbPowerFirst = true;
            mobjPower1 = (GameObject)Instantiate(obj);
            mobjPower1.name = obj.name;
            mobjPower1.tag = tag;
            mobjPower1.transform.position = new Vector3(mvFirstPowerPos.x, mvFirstPowerPos.y + mfSiftUp, mvFirstPowerPos.z);
            SetScoreText(tag, 0);
        }
        else if (mbPowerFirst && mobjPower1.name == obj.name)
        {

            mbPowerFirst = false;
            Destroy(mobjPower1);
            mobjPower1 = null;
            SetScoreText(tag, 1);
        }
        else if (!mbPowerSecond && !isPowerUpAlreadyGenerated(obj.name))
        {

            mbPowerSecond = true;
            mobjPower2 = (GameObject)Instantiate(obj);
            mobjPower2.name = obj.name;
            mobjPower2.tag = tag;
            mobjPower2.transform.position = new Vector3(mvSecondPowerPos.x, mvSecondPowerPos.y + mfSiftUp, mvSecondPowerPos.z);
            SetScoreText(tag, 0);
        }
        else if (mbPowerSecond && mobjPower2.name == obj.name)
        {
            mbPowerSecond = false;
            Destroy(mobjPower2.gameObject);
            mobjPower2 = null;
            SetScoreText(tag, 1);
        }
        else if (!mbPowerThird && !isPowerUpAlreadyGenerated(obj.name))
        {
            mbPowerThird = true;
            mobjPower3 = (GameObject)Instantiate(obj);
            mobjPower3.name = obj.name;
            mobjPower3.tag = tag;
            mobjPower3.transform.position = new Vector3(mvThirdPowerPos.x, mvThirdPowerPos.y + mfSiftUp, mvThirdPowerPos.z);
            SetScoreText(tag, 0);
        }
        else if (mbPowerThird && mobjPower3.name == obj.name)
        {
            mbPowerThird = false;
            Destroy(mobjPower3.gameObject);
            mobjPower3 = null;
            SetScoreText(tag, 1);
        }

        else if (!mbPowerFourth && !isPowerUpAlreadyGenerated(obj.name))
        {
            mbPowerFourth = true;
            mobjPower4 = (GameObject)Instantiate(obj);
            mobjPower4.name = obj.name;
            mobjPower4.tag = tag;
            mobjPower4.transform.position = new Vector3(mvFourthPowerPos.x, mvFourthPowerPos.y + mfSiftUp, mvFourthPowerPos.z);
            SetScoreText(tag, 0);
        }
        else if (mbPowerFourth && mobjPower4.name == obj.name)
        {
            mbPowerFourth = false;
            Destroy(mobjPower4.gameObject);
            mobjPower4 = null;
            SetScoreText(tag, 1);
        }

        else if (!mbPowerFifth && !isPowerUpAlreadyGenerated(obj.name))
        {
            mbPowerFifth = true;
            mobjPower5 = (GameObject)Instantiate(obj);
            mobjPower5.name = obj.name;
            mobjPower5.tag = tag;
            mobjPower5.transform.position = new Vector3(mvFifthPowerPos.x, mvFifthPowerPos.y + mfSiftUp, mvFifthPowerPos.z);
            SetScoreText(tag, 0);
        }
        else if (mbPowerFifth && mobjPower5.name == obj.name)
        {
            mbPowerFifth = false;
            Destroy(mobjPower5.gameObject);
            mobjPower5 = null;
            SetScoreText(tag, 1);
        }
    }

    /// <summary>
    /// The purchase check is money minus cost at or above zero. Example: 450 money against the
    /// timer's 500 gives -50, so the purchase popup opens unless the timer is already chosen.
    /// </summary>
    private void onPumpkinBtnClicked()
    {
        // The present flag is flipped before createSelectedPowerUp runs. It then acts as the
        // 'remove' state for the next press.
        if ((PlayerPrefs.GetInt("moneyRemain") - 200) >= 0 || mbIsPumbkinPresent)
        {
            if (!mbIsPumbkinPresent)
            {
                mbIsPumbkinPresent = true;
            }
            else
            {
                mbIsPumbkinPresent = false;
            }

            createSelectedPowerUp( _pumpkin, "1");
        }

        else
        {
            LoadShowWantToPurchasePopUp();
        }
    }
    private void onTimerBtnClicked()
    {
        if ((PlayerPrefs.GetInt("moneyRemain") - 500) >= 0 || mbIsTimerPresent)
        {
            if (!mbIsTimerPresent)
            {
                mbIsTimerPresent = true;
            }
            else
            {
                mbIsTimerPresent = false;
            }
            createSelectedPowerUp( _timer, "2");
        }

        else
        {
            LoadShowWantToPurchasePopUp();
        }
    }
    private void onMultiColorBtnClicked()
    {
        if ((PlayerPrefs.GetInt("moneyRemain") - 750) >= 0 || mbIsColorPresent)
        {
            if (!mbIsColorPresent)
            {
                mbIsColorPresent = true;
            }
            else
            {
                mbIsColorPresent = false;
            }
            createSelectedPowerUp( _multicolor, "3");
        }
        else
        {
            LoadShowWantToPurchasePopUp();
        }
    }
    private void onSlicerBtnClicked()
    {
        if ((PlayerPrefs.GetInt("moneyRemain") - 1000) >= 0 || mbIsSlicerPresent)
        {
            if (!mbIsSlicerPresent)
            {
                mbIsSlicerPresent = true;
            }
            else
            {
                mbIsSlicerPresent = false;
            }
            createSelectedPowerUp( _slicer, "4");
        }
        else
        {
            LoadShowWantToPurchasePopUp();
        }
    }
    private void onRowCutterBtnClicked()
    {
        if ((PlayerPrefs.GetInt("moneyRemain") - 1000) >= 0 || mbIsRowcutPresent)
        {
            if (!mbIsRowcutPresent)
            {
                mbIsRowcutPresent = true;
            }
            else
            {
                mbIsRowcutPresent = false;
            }
            createSelectedPowerUp( _rowcutter, "5");
        }
        else
        {
            LoadShowWantToPurchasePopUp();
        }
    }

    /// <summary>
    /// Leaving for the purchase popup undoes this visit's selections: the icons are destroyed and
    /// the Start money is restored. Persistent objects are then cleared before the next screen
    /// loads.
    /// </summary>
    private void LoadShowWantToPurchasePopUp()
    {
        if (lifeBar)
        {
            Destroy(lifeBar);
            lifeBar = null;
        }

        destroyPowerObject();
        reSetScore();

        _screenManager.RemoveAllPersistantGameObjects();
        _screenManager.LoadScreen("WantCashPopUp");
    }
    
   
    

    private void onTournamentLeft()
    {

    }
    private void onTournamentRight()
    {

    }
    private void onInviteBtn()
    {

    }
    private void onHooneyPlus()
    {

    }
    private void onDollarPlus()
    {

    }
    private void onMusicBtn()
    {

    }
    private void onExtractBtn()
    {

    }
    private void onHelpBtn()
    {

    }

    /// <summary>
    /// Sets the description text for power 1 to 5. Powers 2 to 5 show their effect once levelUp
    /// reaches 2, 3, 4 and 5 respectively, and an unlock hint below that. Any other value shows the
    /// generic prompt.
    /// </summary>
    private void setDescription( int power)
    {
        if (power == 1 )
        {
            mobjDescriptionText.GetComponent<GUIText>().text = "Destroy Surrounding";
            mobjDescriptionText.GetComponent<GUIText>().lineSpacing = 0.8f;
            mobjDescriptionText.GetComponent<GUIText>().fontSize = miDescriptionFontSize;
        }
        else if (power == 2 && levelUp >= 2)
        {
            mobjDescriptionText.GetComponent<GUIText>().text = "Increase Time by 30 sec";
            mobjDescriptionText.GetComponent<GUIText>().lineSpacing = 0.7f;
            mobjDescriptionText.GetComponent<GUIText>().fontSize = miDescriptionFontSize;
        }
        else if (power == 2 && levelUp < 2)
        {
            mobjDescriptionText.GetComponent<GUIText>().text = "To Unlock Reach Level 2";
            mobjDescriptionText.GetComponent<GUIText>().lineSpacing = 0.8f;
            mobjDescriptionText.GetComponent<GUIText>().fontSize = miDescriptionFontSize;
        }
        else if (power == 3 && levelUp >= 3)
        {
            mobjDescriptionText.GetComponent<GUIText>().text = "Attach With Any Fruit";
            mobjDescriptionText.GetComponent<GUIText>().lineSpacing = 0.8f;
            mobjDescriptionText.GetComponent<GUIText>().fontSize = miDescriptionFontSize;
        }
        else if (power == 3 && levelUp < 3)
        {
            mobjDescriptionText.GetComponent<GUIText>().text = "To Unlock Reach Level 3";
            mobjDescriptionText.GetComponent<GUIText>().lineSpacing = 0.8f;
            mobjDescriptionText.GetComponent<GUIText>().fontSize = miDescriptionFontSize;
        }
        else if (power == 4 && levelUp >= 4)
        {
            mobjDescriptionText.GetComponent<GUIText>().text = "Slice Diagonal";
            mobjDescriptionText.GetComponent<GUIText>().lineSpacing = 0.8f;
            mobjDescriptionText.GetComponent<GUIText>().fontSize = miDescriptionFontSize;
        }
        else if (power == 4 && levelUp < 4)
        {
            mobjDescriptionText.GetComponent<GUIText>().text = "To Unlock Reach Level 4";
            mobjDescriptionText.GetComponent<GUIText>().lineSpacing = 0.8f;
            mobjDescriptionText.GetComponent<GUIText>().fontSize = miDescriptionFontSize;
        }
        else if (power == 5 && levelUp >= 5)
        {
            mobjDescriptionText.GetComponent<GUIText>().text = "Cut Row";
            mobjDescriptionText.GetComponent<GUIText>().lineSpacing = 0.8f;
            mobjDescriptionText.GetComponent<GUIText>().fontSize = miDescriptionFontSize;
        }
        else if (power == 5 && levelUp < 5)
        {
            mobjDescriptionText.GetComponent<GUIText>().text = "To Unlock Reach Level 5";
            mobjDescriptionText.GetComponent<GUIText>().lineSpacing = 0.8f;
            mobjDescriptionText.GetComponent<GUIText>().fontSize = miDescriptionFontSize;
        }
        else 
        {
            mobjDescriptionText.GetComponent<GUIText>().text = "Select Power Up";
            mobjDescriptionText.GetComponent<GUIText>().lineSpacing = 0.8f;
            mobjDescriptionText.GetComponent<GUIText>().fontSize = miDescriptionFontSize;
        }


    }

    /// <summary>
    /// Picks the panel texture. Power 1 uses index 0. Powers 2 to 5 use an odd index when locked
    /// and the next even index when unlocked, with the same level thresholds as Start (3, 5, 7,
    /// 10). Anything else, such as 6, uses index 9.
    /// </summary>
    private void setDescriptionImage( int power)
    {
        if (power == 1)
        {
            mobjDescriptionText.GetComponent<GUITexture>().texture = _descriptionImage[0];
        }
        else if (power == 2 && levelUp < 3)
        {
            mobjDescriptionText.GetComponent<GUITexture>().texture = _descriptionImage[1];
        }
        else if (power == 2 && levelUp >= 3)
        {
            mobjDescriptionText.GetComponent<GUITexture>().texture = _descriptionImage[2];
        }
        else if (power == 3 && levelUp < 5 )
        {
            mobjDescriptionText.GetComponent<GUITexture>().texture = _descriptionImage[3];
        }
        else if (power == 3 && levelUp >= 5 )
        {
            mobjDescriptionText.GetComponent<GUITexture>().texture = _descriptionImage[4];
        }

        else if (power == 4 && levelUp < 7  )
        {
            mobjDescriptionText.GetComponent<GUITexture>().texture = _descriptionImage[5];
        }
        else if (power == 4 && levelUp >= 7 )
        {
            mobjDescriptionText.GetComponent<GUITexture>().texture = _descriptionImage[6];
        }

        else if (power == 5 && levelUp < 10)
        {
            mobjDescriptionText.GetComponent<GUITexture>().texture = _descriptionImage[7];
        }
        else if (power == 5 && levelUp >= 10)
        {
            mobjDescriptionText.GetComponent<GUITexture>().texture = _descriptionImage[8];
        }
        else 
        {
            mobjDescriptionText.GetComponent<GUITexture>().texture = _descriptionImage[9];
        }
    }
    /// <summary>
    /// Zero-pads both parts, so 3 minutes 7 seconds shows "03:" and "07". mobjMinute and mobjSecond
    /// must already refer to objects with a GUIText.
    /// </summary>
    public void setLifeTimer(int minute, int second)
    {
        string minuteText = "" + minute + ":";
        string secondText = "" + second;

        if (minute < 10)
        {
            minuteText = "0" + minute + ":";
        }

        if (second < 10)
        {
            secondText = "0" + second;
        }

        mobjMinute.GetComponent<GUIText>().text = minuteText;
        mobjSecond.GetComponent<GUIText>().text = secondText;
    }
    /// <summary>
    /// Reports a first-use achievement per power-up tag. A pref flag set to 1 makes each one report
    /// only once.
    /// </summary>
    private void setAchiveMentForPowerUse(string tag)
    {
        if (tag == "1" && PlayerPrefs.GetInt("used_Pumpkin") == 0)
        {
            PlayerPrefs.SetInt("used_Pumpkin", 1);
            mobjGuiHandler.setAchiveMent("17");
        }
        if (tag == "2" && PlayerPrefs.GetInt("used_Timer") == 0)
        {
            PlayerPrefs.SetInt("used_Timer", 1);
            mobjGuiHandler.setAchiveMent("18");
        }
        if (tag == "3" && PlayerPrefs.GetInt("used_MultiColor") == 0)
        {
            PlayerPrefs.SetInt("used_MultiColor", 1);
            mobjGuiHandler.setAchiveMent("19");
        }
        if (tag == "4" && PlayerPrefs.GetInt("used_Slicer") == 0)
        {
            PlayerPrefs.SetInt("used_Slicer", 1);
            mobjGuiHandler.setAchiveMent("20");
        }
        if (tag == "5" && PlayerPrefs.GetInt("used_RowCutter") == 0)
        {
            PlayerPrefs.SetInt("used_RowCutter", 1);
            mobjGuiHandler.setAchiveMent("21");
        }
    }
    /// <summary>
    /// Presses are handled only once the menu has settled. The life icon is hidden while a press is
    /// processed.
    /// </summary>
    public override void OnSelectedEvent(GUIItem item)
    {
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            GameObject lifeIcon = transform.FindChild("lifeBarMenu").FindChild("life").gameObject;
            lifeIcon.SetActive(false);

            if (item.name == "btnPlaySecond")
            {
                if (lifeBar)
                {
                    Destroy(lifeBar);
                    lifeBar = null;
                }
                // Selected powers are sent to the GUI handler before destroyPowerObject clears the
                // slots. Money is not restored on this path, so the purchases are kept.
                if (PlayerPrefs.GetInt("lifeRemain") > 0)
                {   if (mobjGuiHandler != null)
                    {
                        if (mobjPower1)
                        {
                            setAchiveMentForPowerUse(mobjPower1.tag);
                            mobjGuiHandler.setPowerSelected(mobjPower1.tag);
                        }
                        if (mobjPower2)
                        {
                            setAchiveMentForPowerUse(mobjPower2.tag);
                            mobjGuiHandler.setPowerSelected(mobjPower2.tag);
                        }
                        if (mobjPower3 )
                        {
                            setAchiveMentForPowerUse(mobjPower3.tag);
                            mobjGuiHandler.setPowerSelected(mobjPower3.tag);
                        }
                        if (mobjPower4)
                        {
                            setAchiveMentForPowerUse(mobjPower4.tag);
                            mobjGuiHandler.setPowerSelected(mobjPower4.tag);
                        }
                        if (mobjPower5)
                        {
                            setAchiveMentForPowerUse(mobjPower5.tag);
                            mobjGuiHandler.setPowerSelected(mobjPower5.tag);
                        }
                        
                    }

                    destroyPowerObject();
                    // Records this screen so the screen that loads next can return to it.
                    PlayerPrefs.SetString("GuiScreen", "MainMenuBtnHandlerSecond");
                    _screenManager.RemoveAllPersistantGameObjects();
                    _screenManager.LoadScreen("GamePlayBtnHandler");
                    // mobjGuiHandler is still usable here. destroyPowerObject only cleared the
                    // handler's reference back to this menu.
                    mobjGuiHandler.ChangeBg();
                    mobjGuiHandler.onMainMenuPlayBtnClicked();
                }
                else
                {
                    // With no lives left, the selections are refunded and the buy-lives popup
                    // opens instead of gameplay.
                    destroyPowerObject();
                    reSetScore();
                    PlayerPrefs.SetString("GuiScreen", "MainMenuBtnHandlerSecond");
                    _screenManager.RemoveAllPersistantGameObjects();
                    _screenManager.LoadScreen("WantHoneyPopUp");
                }
            }
            else if (item.name == "HooneyPlusBtn")
            {
                if (lifeBar)
                {
                    Destroy(lifeBar);
                    lifeBar = null;
                }
                reSetScore();
                destroyPowerObject();
                PlayerPrefs.SetString("GuiScreen", "MainMenuBtnHandlerSecond");
                _screenManager.RemoveAllPersistantGameObjects();
                _screenManager.LoadScreen("EnergyShop");

            }
            else if (item.name == "DollarPlusBtn")
            {
                if (lifeBar)
                {
                    Destroy(lifeBar);
                    lifeBar = null;
                }
                reSetScore();
                destroyPowerObject();
                PlayerPrefs.SetString("GuiScreen", "MainMenuBtnHandlerSecond");
                _screenManager.RemoveAllPersistantGameObjects();
                _screenManager.LoadScreen("CashShop");

            }

            
          



            else if (item.name == "HelpBtn")
            {
                if (lifeBar)
                {
                    Destroy(lifeBar);
                    lifeBar = null;
                }
                reSetScore();
                destroyPowerObject();
                PlayerPrefs.SetString("GuiScreen", "MainMenuBtnHandlerSecond");
                _screenManager.RemoveAllPersistantGameObjects();
                _screenManager.LoadScreen("helpPopUp");
            }

            else if (item.name == "MusicBtnMenuOn" || item.name == "MusicBtnMenuOff")
            {
                mobjGuiHandler.onMusicBtnClicked();
            }

            else if (item.name == "RemoveAdds")
            {
                // Starts the non-consumable purchase with id "0". onShopBtnClicked handles the
                // result.
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "0", onShopBtnClicked);
            }


            else if (item.name == "Settings")
            {
                if (lifeBar)
                {
                    Destroy(lifeBar);
                    lifeBar = null;
                }
                reSetScore();
                destroyPowerObject();
                PlayerPrefs.SetString("GuiScreen", "MainMenuBtnHandlerSecond");
                _screenManager.RemoveAllPersistantGameObjects();
                _screenManager.LoadScreen("SettingsPage");
            }

            else if (item.name == "showAchivement")
            {
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Achievement, string.Empty, null);
            }

            else if (item.name == "showLeaderBoard")
            {
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Score, string.Empty, null);
            }

            // This check is a separate if, not part of the else chain, so it runs after any
            // earlier branch.
            if (item.name == "btnRateApp")
            {
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.RateApplication, string.Empty, OnRateComplete);
            }
            // The life icon is shown again when the press keeps this screen open.
            lifeIcon.SetActive(meState == eGUI_ITEMS_MANAGER_STATE.Settled);
        }
		
    }
    /// <summary>
    /// A "true" status marks the app as rated and grants 10 lives. Unlike the timer refill, this
    /// grant is not capped at 10. The rate button is then hidden.
    /// </summary>
    private void OnRateComplete(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {
        if (receivedStatus == "true")
        {
            PlayerPrefs.SetInt("RateAppDone", 2);

            int life = PlayerPrefs.GetInt("lifeRemain");
            life = life + 10;
            PlayerPrefs.SetInt("lifeRemain", life);
            _objLifeRemain.GetComponent<GUIText>().text = "" + life;

            if (GameObject.Find("btnRateApp") != null)
            {
                GameObject.Find("btnRateApp").SetActive(false);
            }

        }
    }

    /// <summary>
    /// Only a successful non-consumable purchase with id "0" has an effect. It hides banner ads,
    /// stores 2 under "HoneyQuestAds" so Start hides the button on later visits, and hides the
    /// button now.
    /// </summary>
    private void onShopBtnClicked(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {
        if (receivedStatus == "true")
        {
            switch (reqType)
            {
                case eEXTERNAL_REQ_TYPE.InAppConsumable:
                    {

                    }
                    break;
                case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
                    {
                        switch (requestedId)
                        {
                            case "0":
                                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
                                PlayerPrefs.SetInt("HoneyQuestAds", 2);
                                GameObject.Find("RemoveAdds").SetActive(false);

                                Debug.Log("ads Request completed");
                                break;
                        }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Restores the money read in Start, undoing all purchases made on this visit. Example: 1000 at
    /// Start, then pumpkin and timer leave 300; this sets 1000 again.
    /// </summary>
    private void reSetScore()
    {
        GameObject objectMoneyRemain = GameObject.Find("MoneyRemain(Clone)");
        PlayerPrefs.SetInt("moneyRemain", moneyRemain);
        string scoreTxt = "" + moneyRemain;
        objectMoneyRemain.GetComponent<GUIText>().text = scoreTxt;
    }
    /// <summary>
    /// Rotates the carousel one step left. Tags 1 to 3 are the visible slots and 4 and 5 are
    /// hidden. Tags 2 and 3 slide left and become 1 and 2. Tag 1 is hidden and becomes 5, tag 4
    /// appears in the third slot as 3, and tag 5 becomes 4.
    /// </summary>
    private void onLeftBtnClicked()
    {
        for (int i = 0; i < marrObjPower.Count; i++)
        {
            GameObject objButton = marrObjPower[i];
            // Each object is checked once through the else chain, so a tag changed here is not
            // processed again in the same pass.
            if (objButton.tag == "2" || objButton.tag == "3" )
            {
                objButton.transform.position = new Vector3(objButton.transform.position.x - mvSlide.x, objButton.transform.position.y, objButton.transform.position.z);
                if (objButton.tag == "2" )
                {
                    objButton.tag = "1";
                }
                else if (objButton.tag == "3")
                {
                    objButton.tag = "2";
                }

            }
            else if (objButton.tag == "1")
            {
                objButton.SetActive(false);
                objButton.tag = "5";
            }
            else if (objButton.tag == "4")
            {
                objButton.transform.position = mvThirdPowerPos;
                objButton.SetActive(true);
                objButton.tag = "3";
            }
            else if (objButton.tag == "5")
            {
                objButton.SetActive(false);
                objButton.tag = "4";
            }
        }
    }
    /// <summary>
    /// Reverses onLeftBtnClicked. Tags 1 and 2 slide right and become 2 and 3. Tag 3 is hidden and
    /// becomes 4, tag 5 appears in the first slot as 1, and tag 4 becomes 5. Example: tags
    /// 5,1,2,3,4 return to 1,2,3,4,5.
    /// </summary>
    private void onRightBtnClicked()
    {
        for (int i = 0; i < marrObjPower.Count; i++)
        {
            GameObject objButton = marrObjPower[i];
            if (objButton.tag == "1" || objButton.tag == "2")
            {
                objButton.transform.position = new Vector3(objButton.transform.position.x + mvSlide.x, objButton.transform.position.y, objButton.transform.position.z);
                if (objButton.tag == "1" ) 
                {
                    objButton.tag = "2";
                }
                else if (objButton.tag == "2")
                {
                    objButton.tag = "3";
                }
            }
            else if (objButton.tag == "3")
            {
                objButton.SetActive(false);
                objButton.tag = "4";
            }
            else if(objButton.tag == "5")
            {
                objButton.transform.position = mvFirstPowerPos; 
                objButton.SetActive(true);
                objButton.tag = "1";
            }
            else if(objButton.tag == "4")
            {
                objButton.SetActive(false);
                objButton.tag = "5";
            }
        }
    }
}
