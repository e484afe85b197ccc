/*
 * Runs a bubble-shooter board of fruits. It builds the carried ball and its preview, launches the
 * ball, snaps it into a grid cell when it strikes a fruit, and flood-fills matches or power-up
 * areas into a mark grid. Update then clears the marked cells, scores them, drops fruit no longer
 * linked to the anchor row into a falling grid with gravity, and slides the board through
 * siftAllFruit. marrObjects, marrBool, marrObjFall, miRowMax, miPowerUp and mbDestroy are shared
 * by all these steps. Start must size the grids first, and destroy stores achievement totals and
 * resets them at game end.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Needs a CustomTimer component on the same GameObject, because Update uses it to launch each
/// shot.
/// </summary>
public class FriutManager : MonoBehaviour
{	
	/// <summary>
	/// Must carry LinkedSpriteManager and SpriteAtlasDataHandler components; every ball and preview
	/// sprite is initialised from them.
	/// </summary>
	public GameObject _spriteManager;

	/// <summary>
	/// Holder prefab placed in grid cells. It needs a SpringJoint, and the actual fruit prefab is
	/// parented to it and joined through that joint, so the fruit can sway around its cell.
	/// </summary>
	public GameObject _FruitPrefeb;
	/// <summary>
	/// Prefab for the shot ball. It needs SpriteData, SphereCollider, BallHandler, MoveToScr and
	/// ScaleTo, which createBallFruit fills in.
	/// </summary>
	public GameObject _ballFruitPrefeb;
	public GameObject _nextFruit;
    public GameObject _sparkStar;
    public GameObject _sparkBlast;
    /// <summary>
    /// Burst effects for every third cleared fruit, chosen by the name of the fruit that completes
    /// the three; names without their own burst use _sparkBlast.
    /// </summary>
    public GameObject _fruitBlastOrange;
    public GameObject _fruitBlastGrape;
    public GameObject _fruitBlastLemon;
    public GameObject _fruitBlastMango;
    public GameObject _fruitBlastApple;
    public GameObject _fruitBlastGApple;
    public GameObject _fruitBlastTomato;
    public GameObject _pointHanging;        
    public GameObject _point;
    public GameObject _sparkle;
    public GameObject _comboEffect;
    public GameObject _combo;
    public GameObject _LineSpark;
    public GameObject _LineRope;
    public GameObject _sparkSurrounding;
	public GameObject _powerShader;
    /// <summary>
    /// Per-fruit prefabs, looked up by sprite name in getFruitPreFeb and by colour id in
    /// createObstacleFruit. Each needs a Rigidbody so the holder's SpringJoint can connect to it.
    /// </summary>
    public GameObject _apple;
    public GameObject _coconut;
    public GameObject _grapes;
    public GameObject _honey;
    public GameObject _leman;
    public GameObject _mango;
    public GameObject _multicolor;
    public GameObject _orange;
    public GameObject _pumpkin;
    public GameObject _rowCutter;
    public GameObject _slicer;
    public GameObject _timePower;
    public GameObject _tomato;
    public GameObject _woodApple;
	public GameObject _timeMover;	

	public Camera _cam;
    /// <summary>
    /// Start overwrites this with the number of whole tile heights that fit in the screen height,
    /// so the inspector value is not kept.
    /// </summary>
    public int _iTotalRow;
    public int _iTotalColoumn;
    /// <summary>
    /// Row offset added to level rows in createObstacleFruit. Start sets it to the first visible
    /// row, and in Arcade mode siftAllFruit moves it to just above the current top row.
    /// </summary>
    public int _iRowSift;
    /// <summary>
    /// Column offset added to level columns before they are doubled. onCollision also treats 2 ×
    /// _iColSift + 1 as the width of an edge band, where snapping prefers the inward side.
    /// </summary>
    public int _iColSift;
    public int _irowVisible;
	public AnimationHandler _animationHandler;

    /// <summary>
    /// Pixel offsets of the grid origin on screen, used in every conversion between cell indices
    /// and screen positions.
    /// </summary>
    public float _xShift;
    public float _yShift;
    /// <summary>
    /// Pixel width of one column index. Fruits in the same row sit two indices apart, so one index
    /// is half the spacing between side neighbours.
    /// </summary>
    private float mfTileWidth;
   
    /// <summary>
    /// Pixel height of one row, 1.8181818 times mfTileWidth. It sets how far apart rows are on
    /// screen and how many rows Start fits in.
    /// </summary>
    private float mfTileHeight;
    /// <summary>
    /// The ball the bear carries and shoots, null between moves. Each removal in this class calls
    /// SpriteData.removeSprite before Destroy.
    /// </summary>
    private GameObject mobjballFruit = null;
    /// <summary>
    /// Preview of the next ball. createNextBallFruit promotes it to the carried ball and then
    /// replaces it.
    /// </summary>
    private GameObject mobjNextFruit = null;
    /// <summary>
    /// Board grid indexed [row, column]. Row 0 is at the bottom of the screen and rows grow upward,
    /// so rows from about _iTotalRow up lie above the screen. Even level rows use odd column
    /// indices and odd rows even ones, so the six neighbours of a cell are (row ± 1, column ± 1)
    /// and (row, column ± 2). The arrays have 3 × _iTotalRow + 1 rows, though most loops visit only
    /// rows 0 to miRowMax and columns 0 to _iTotalColoumn.
    /// </summary>
    private GameObject[,] marrObjects = null;
	/// <summary>
	/// Fruits detached from the board and falling under gravity, kept at the cell they left. Update
	/// scores and destroys them once they leave the screen or read tag "0".
	/// </summary>
	private GameObject[,] marrObjFall = null;
    /// <summary>
    /// World position where the carried ball rests; moveBallFruit returns the ball here on its
    /// seventh step.
    /// </summary>
    private Vector3 mvBearpos;
    /// <summary>
    /// Slicer line start (the struck fruit) plus the last fruits reached up the left and right
    /// diagonals. Update draws spark lines between them.
    /// </summary>
    private Vector3 mvStratSpark;
    private Vector3 mvEndLeft;
    private Vector3 mvEndRight;
    /// <summary>
    /// Launch velocity, dir × 18. onCollision reuses it to keep a glancing ball flying, and gives
    /// half of it to the newly placed fruit so it swings on its spring.
    /// </summary>
    private Vector3 mvAppliedVelocity;
	/// <summary>
	/// Size of the current same-name cluster, starting at 1 for the placed fruit; 3 or more
	/// triggers clearing.
	/// </summary>
	private int miCheck = 1;
    /// <summary>
    /// Set by onCollision when cells are marked for clearing. Update consumes it once and runs the
    /// clear, drop and combo pass.
    /// </summary>
    private bool mbDestroy = false;
    /// <summary>
    /// Marks for the current pass. After a match or power-up they flag cells to clear; after the
    /// clear they are reused to flag cells still linked to the anchor row. Update's loops reset
    /// each cell they visit to false.
    /// </summary>
    private bool[,] marrBool = null;
    /// <summary>
    /// Highest row index holding a fruit, as tracked by createObstacleFruit and siftAllFruit. Board
    /// loops stop at this row.
    /// </summary>
    private int miRowMax = 0;
    /// <summary>
    /// Step counter for the throw animation in moveBallFruit: 1 to 8, then back to 0.
    /// </summary>
    private int miMove = 0;
    /// <summary>
    /// Kind of clear pending: 0 normal match, 1 slicer, 2 pumpkin, 3 row cutter. Update reads it
    /// and resets it to 0.
    /// </summary>
    private int miPowerUp = 0;
	/// <summary>
	/// Rows the last siftAllFruit moved the board down; -2 means it moved up two rows.
	/// </summary>
	public int mislideDown = 0;
    /// <summary>
    /// Distinct fruit names in the current clear. Their count picks the combo level and bonus in
    /// Update.
    /// </summary>
    private List<string> marrString = new List<string>();
    public Texture2D[] _comboTex;
    /// <summary>
    /// While true, Update nudges the ball each frame before launch; mbBallRealse makes it start the
    /// 0.1 s launch timer exactly once.
    /// </summary>
    private bool mbForce = false;
    private bool mbBallRealse = false;
    /// <summary>
    /// Launch direction for normal balls, or the target honey's world position for the chain hook.
    /// It is passed to addForceOnBallFruit when the timer fires.
    /// </summary>
    private Vector3 mvForceDirection; 
    /// <summary>
    /// Rope drawn from the chain hook while it flies. Update moves its start to the ball each
    /// frame, so the ball must exist while this is set.
    /// </summary>
    private GameObject mObjlineRope = null;
    /// <summary>
    /// Honey object chosen as the hook's target. Update scores and destroys it once its tag reads
    /// "0".
    /// </summary>
    private GameObject mObjHooney = null;
    /// <summary>
    /// True while the ball may be dragged. It is false from the moment a shot is committed until
    /// createBallFruit makes a new ball.
    /// </summary>
    public bool _bDragable = true;
    public GamePlayBtnHandler _gamePlayBtnHandler;
    public GuiHandler mobjGuiHandler;
    /// <summary>
    /// Which scale pass is running. onScaleComplete chains a second pass only after pass 0.
    /// </summary>
    private int miScale = 0;
    private int miScore = 0;
    /// <summary>
    /// Set when an Arcade siftAllFruit schedules a new pattern. generateNewFruitPattern acts only
    /// if it is still set, so destroy clearing it cancels a pending request.
    /// </summary>
    private bool mbGenerateFruit = false;
    /// <summary>
    /// While true, Update calls generateObstacleFruit every frame, placing up to two queued fruits
    /// per frame until the queue runs dry.
    /// </summary>
    public bool _bGenerateObsFruit = false;
    /// <summary>
    /// Power item ids as strings (1 pumpkin, 2 time, 3 multicolour, 4 slicer, 5 row cutter) that
    /// generatePowerFruit may place.
    /// </summary>
    public List<string> _arrPowerSelected = new List<string>();
    /// <summary>
    /// Parallel queue of obstacle fruits: entry k of each list describes one fruit. All four lists
    /// must stay the same length, and every entry except _arrFruitId, which becomes the tag, must
    /// parse as an int.
    /// </summary>
    public List<string> _arrColorId = new List<string>();
    public List<string> _arrFruitId = new List<string>();
    public List<string> _arrRowNo = new List<string>();
    public List<string> _arrColNo = new List<string>();
    /// <summary>
    /// Guards against starting a second delayed sift while one is waiting in GiveDelayToSiftFruit.
    /// </summary>
    private bool mbSiftFruitCalled = false;
    public int m = 0;
    /// <summary>
    /// Per-session counts of x4 and x5 combos, added to the lifetime totals in checkAchievement.
    /// </summary>
    private int miXFourMultiplyer = 0;
    private int miXFiveMultiplyer = 0;
    /// <summary>
    /// Per-session counts of cleared or dropped fruits by kind, filled by checkAchievementFruit;
    /// destroy resets them after the totals are stored.
    /// </summary>
    private int miHoney = 0;
    private int miTomato = 0;
    private int miApple = 0;
    private int miGrapes = 0;
    private int miOrange = 0;
    private int miWoodapple = 0;
    private int miLeman = 0;
    private int miMango = 0;
	/// <summary>
	/// Seconds added to the game timer for each time power-up that is cleared or dropped.
	/// </summary>
	public int _extraTime = 15;

    // Use this for initialization
    private void Start()
    {		
        miRowMax = 0;
        // Sizes the grid from the screen. Example: 720 × 1280 with 9 columns gives tiles of 80 by
        // about 145.5 pixels, _iTotalRow = 8 and grids of 25 × 19 cells.
        mfTileWidth = (float)Screen.width / (float)_iTotalColoumn;
		mfTileHeight = 1.8181818f  * mfTileWidth;
        _iTotalRow = (int)(Screen.height / mfTileHeight);
        // First visible row. Level row 0 lands _irowVisible rows below the top of the screen, and
        // later level rows stack upward past it.
        _iRowSift = _iTotalRow - _irowVisible;
        marrObjects = new GameObject[3 * _iTotalRow + 1, 2 * _iTotalColoumn + 1];
		marrObjFall = new GameObject[3 * _iTotalRow + 1, 2 * _iTotalColoumn + 1];
        marrBool = new bool[3 * _iTotalRow + 1, 2 * _iTotalColoumn + 1];
    }

    //creates bubble for next move
    public void createNextBallFruit(string name, string fruidId)
    {
        // In Arcade mode no preview is made; the method returns before touching mobjNextFruit, so
        // the preview stays null there.
        string playmode = PlayerPrefs.GetString("playMode");
        if (playmode == "Arcade")
        {
            return;
        }
        if (mobjNextFruit)
        {
            // The preview's own tag is not reused; the ball's tag comes from _animationHandler by
            // name.
            string tag = _animationHandler.getTag(mobjNextFruit.name);
            createBallFruit(mobjNextFruit.name, tag, new Vector3(0, -1.5f, -1f));
            mobjNextFruit.GetComponent<SpriteData>().removeSprite();
            Destroy(mobjNextFruit);
            mobjNextFruit = null;
        }
        mobjNextFruit = (GameObject)Instantiate(_nextFruit);
        SpriteData s = mobjNextFruit.GetComponent<SpriteData>();
        s.mSpriteFrameName = name;
        s.mSpriteManager = _spriteManager.GetComponent<LinkedSpriteManager>();
        s.mSpriteAtlasDataHandler = _spriteManager.GetComponent<SpriteAtlasDataHandler>();
        s.Init();
        mobjNextFruit.name = name;
        mobjNextFruit.tag = fruidId;
    }

    //creates shooting bubble(at the start of every move)
    public void createBallFruit(string name, string fruidId, Vector3 pos)
    {
        _animationHandler.setIndicatorColor(name);
        // A newly made ball can always be dragged.
        _bDragable = true; 
        // Adjusts y for the screen's aspect ratio; at width/height 0.66 the change is zero.
        // Example: pos.y -1.5 on 720 × 1280 gives -1.5 + (-1.5 + 1.278) / 2 ≈ -1.611. The product
        // with Screen.width is a float, so the int screen sizes do not truncate.
        pos.y = pos.y + ((pos.y - (pos.y * Screen.width / Screen.height) / 0.66f)) / 2.0f;
        // The ball rests 0.37 below the adjusted point at z -1.5; the chain hook sits on the point
        // itself at z -2.
        mvBearpos = new Vector3(pos.x, pos.y - 0.37f, -1.5f);
        if (name == "chainHook.png")
            mvBearpos = new Vector3(pos.x, pos.y , -2f);
        // Only one ball exists at a time, so an old one is removed first.
        if (mobjballFruit)
        {
            mobjballFruit.GetComponent<SpriteData>().removeSprite();
            Destroy(mobjballFruit);
            mobjballFruit = null;
        }
        mobjballFruit = Instantiate(_ballFruitPrefeb, mvBearpos, Quaternion.identity) as GameObject;
        SpriteData s = mobjballFruit.GetComponent<SpriteData>();
        s.mSpriteFrameName = name;
        s.mSpriteManager = _spriteManager.GetComponent<LinkedSpriteManager>();
        s.mSpriteAtlasDataHandler = _spriteManager.GetComponent<SpriteAtlasDataHandler>();
        s.Init();
        // The collider radius is fixed at 0.4, whatever the prefab holds.
        mobjballFruit.GetComponent<SphereCollider>().radius = 0.4f;
        mobjballFruit.name = name;
        mobjballFruit.tag = fruidId;
        // Back references that let the ball's BallHandler, MoveToScr and ScaleTo reach this
        // manager.
        mobjballFruit.GetComponent<BallHandler>()._fruitManager = this;
        mobjballFruit.GetComponent<MoveToScr>()._manager = this;
        mobjballFruit.GetComponent<ScaleTo>()._manager = this;
    }

    //scaling for setting ball in the hand of bear when carring it
    public void scaleBallFruit(Vector3 scale, int scaleCount, float time)
    {
        // scaleCount is kept so onScaleComplete knows which pass just ended.
        miScale = scaleCount;
        ScaleTo s = mobjballFruit.GetComponent<ScaleTo>();
        s._end = new Vector2(scale.x, scale.y);
        s._time = time;
        s.beginScale();
    }

    //calls when scalling is done near ball is placed in hand of bear
    public IEnumerator onScaleComplete()
    {
        // After pass 0 ends, it waits 1.5 s and grows the ball by 0.05 on x and y over 0.7 s as
        // pass 1. Completing pass 1 starts nothing further.
        if (miScale == 0)
        {
			if(mobjballFruit){
            	yield return new WaitForSeconds(1.5f);
            	this.scaleBallFruit(new Vector3(mobjballFruit.transform.localScale.x + 0.05f, mobjballFruit.transform.localScale.y + 0.05f, mobjballFruit.transform.localScale.z), 1, 0.7f);
			}
        }
    }

    //move ball that bear is carrying towards point where user clicked using 4 piece animation
    #region "ball move in 4 fragment"
    public void moveBallFruit(Vector3 pos)
    {
        // Each call runs one leg and advances miMove. The legs end at offsets from pos: (0, 0),
        // (+0.2, -0.7), (+0.42, -0.1), (+0.8, -0.08), (+0.5, +0.45) over 0.3 s, (-0.45, -0.45),
        // then back to mvBearpos in 0.07 s; the others take 0.11 s. On each of the first six legs
        // the ball is also placed at the leg's end at once, before the move starts. Step 8 ends
        // the sequence.
        MoveToScr mover = mobjballFruit.GetComponent<MoveToScr>();
        if (miMove == 1)
        {
            if (mover != null)
            {
                miMove++;
                mover._end = new Vector2(pos.x, pos.y);
                mobjballFruit.transform.position = new Vector3(pos.x, pos.y, pos.z);
                mover._time = 0.11f;
                mover.beginMove();
            }
        }
        else if (miMove == 2)
        {
            if (mover != null)
            {
                miMove++;
                mover._end = new Vector2(pos.x + 0.2f, pos.y - 0.7f);
                mobjballFruit.transform.position = new Vector3(pos.x + 0.2f, pos.y - 0.7f, pos.z);
                mover._time = 0.11f;
                mover.beginMove();
            }
        }
        else if (miMove == 3)
        {
            if (mover != null)
            {
                miMove++;
                mover._end = new Vector2(pos.x + 0.42f, pos.y - 0.1f);
                mobjballFruit.transform.position = new Vector3(pos.x + 0.42f, pos.y - 0.1f, pos.z);
                mover._time = 0.11f;
                mover.beginMove();
            }
        }
        else if (miMove == 4)
        {
            if (mover != null)
            {
                miMove++;
                mover._end = new Vector2(pos.x + 0.8f, pos.y - 0.08f);
                // From this leg on, the ball keeps its current z instead of taking pos.z.
                mobjballFruit.transform.position = new Vector3(pos.x + 0.8f, pos.y - 0.08f, mobjballFruit.transform.position.z);
                mover._time = 0.11f;
                mover.beginMove();
            }
        }
        else if (miMove == 5)
        {
            if (mover != null)
            {
                miMove++;
                mover._end = new Vector2(pos.x + 0.5f, pos.y + 0.45f);
                mobjballFruit.transform.position = new Vector3(pos.x + 0.5f, pos.y + 0.45f, mobjballFruit.transform.position.z);
                mover._time = 0.3f;
                mover.beginMove();
            }
        }
        else if (miMove == 6)
        {
            if (mover != null)
            {
                miMove++;
                mover._end = new Vector2(pos.x - 0.45f, pos.y - 0.45f);
                mobjballFruit.transform.position = new Vector3(pos.x - 0.45f, pos.y - 0.45f, mobjballFruit.transform.position.z);
                mover._time = 0.11f;
                mover.beginMove();
            }
        }
        else if (miMove == 7)
        {
            // Returns to the resting spot, so createBallFruit must already have set mvBearpos.
            miMove++;
            mover._end = new Vector2(mvBearpos.x, mvBearpos.y);
            mover._time = 0.07f;
            mover.beginMove();
        }
        else if (miMove == 8)
        {
            // Resets the counter for the next throw and turns the ball's collider back on.
            miMove = 0;
            mobjballFruit.GetComponent<SphereCollider>().enabled = true;
        }
    }
#endregion

    //release the Hooney string and make hooney fall down from screen
    public void hookDownTheHooney()
    {
        // Ends a chain-hook shot: it removes the rope and the hook, then lets the target honey
        // fall. mObjHooney must already have been picked in dragBallFruitDown.
        if (mObjlineRope)
        {
            Destroy(mObjlineRope);
            mObjlineRope = null;
        }
        mobjballFruit.GetComponent<SpriteData>().removeSprite();
        Destroy(mobjballFruit);
        mobjballFruit = null;
        // Moves the honey to z -3, the same depth every falling object gets.
        mObjHooney.transform.position = new Vector3(mObjHooney.transform.position.x, mObjHooney.transform.position.y, -3f);
        if (mObjHooney.GetComponent<Rigidbody>())
        {
            // Gravity and a mass of 5000 on the honey and its first child make them drop together.
            // Without a Rigidbody one is added, and a new Rigidbody uses gravity by default.
            mObjHooney.transform.GetChild(0).GetComponent<Rigidbody>().useGravity = true;
            mObjHooney.transform.GetChild(0).GetComponent<Rigidbody>().mass = 5000f;
            mObjHooney.GetComponent<Rigidbody>().useGravity = true;
            mObjHooney.GetComponent<Rigidbody>().isKinematic = false;
            mObjHooney.GetComponentInChildren<Rigidbody>().useGravity = true;

        }
        else
            mObjHooney.AddComponent<Rigidbody>();
        mObjHooney.GetComponent<Rigidbody>().mass = 5000f;
        _animationHandler.setAnimatioByFruitManager(4);
    }

    //check whether a fruit is present at upper left or upper right
    private bool isUpperLeftAndRightFruitPresents(int row, int col)
    {
        // For columns 0 and 1 this returns false. Otherwise it is true if either upper diagonal
        // neighbour exists. onCollision lets a ball keep flying when neither is there.
        if (col - 2 >= 0)
        {
            if ((marrObjects[row + 1, col - 1]) || (marrObjects[row + 1, col + 1]))
            {
                return true;
            }
        }
        return false;
    }

    //destroy ball fruit if removed
    public void destroyBallFruit()
    {
        // Removes the ball if there is one; the end-of-shot animation signal is sent either way.
        if (mobjballFruit)
        {
            mobjballFruit.GetComponent<SpriteData>().removeSprite();
            Destroy(mobjballFruit);
            mobjballFruit = null;
        }
        _animationHandler.setAnimatioByFruitManager(4);
    }

    //get object refrence of fruit prefeb based on string value
    private GameObject getFruitPreFeb(string fruitName)
    {
        // Maps a sprite name to its fruit prefab. Names not listed, such as chainHook.png, give
        // null.
        if (fruitName == "Tomato.png")
        {
            return _tomato;
        }
        else if (fruitName == "Mango.png")
        {
            return _mango;
        }
        else if (fruitName == "Orange.png")
        {
            return _orange;
        }
        else if (fruitName == "Grapes.png")
        {
            return _grapes;
        }
        else if (fruitName == "Leman.png")
        {
            return _leman;
        }
        else if (fruitName == "Apple.png")
        {
            return _apple;
        }
        else if (fruitName == "WoodApple.png")
        {
            return _woodApple;
        }
        else if (fruitName == "Cocanut.png")
        {
            return _coconut;
        }
        else if (fruitName == "Honey.png")
        {
            return _honey;
        }
        else if (fruitName == "pumpkin.png")
        {
            return _pumpkin;
        }
        else if (fruitName == "timePower.png")
        {
            return _timePower;
        }
        else if (fruitName == "MultiColor.png")
        {
            return _multicolor;
        }
        else if (fruitName == "slicer.png")
        {
            return _slicer;
        }
        else if (fruitName == "RowCutter.png")
        {
            return _rowCutter;
        }
        return null;
    }

    //run when ballfruit is collide with the obstacle or border of screen for shooting fruit
    #region "collision"
    public void onCollision(GameObject other)
    {
        // Wall branch; a missing ball also lands here and returns. Hitting the top or bottom wall
        // ends the shot. A side wall only flags the ball, and that flag later blocks the
        // keep-flying case below.
        if ((other.name == "upWall") || (other.name == "leftWall") || (other.name == "rightWall") || (other.name == "downWall") || !mobjballFruit)
        {
            if (!mobjballFruit)
                return;
            if ((other.name == "downWall") || (other.name == "upWall"))
            {
                if (mobjballFruit)
                {
                    mobjballFruit.GetComponent<SpriteData>().removeSprite();
                    Destroy(mobjballFruit);
                    mobjballFruit = null;
                }
                _animationHandler.setAnimatioByFruitManager(4);
            }
            if (mobjballFruit)
            {
                mobjballFruit.GetComponent<BallHandler>()._bCollidedWithWall = true;
            }
        }
        else
        {
            // Fruit colliders are children of their grid holder, so the parent is the hit fruit. A
            // collider with no parent is ignored.
            if (!other.transform.parent)
                return;
            GameObject hitFruit = other.transform.parent.gameObject;
            Vector3 vBall = _cam.WorldToScreenPoint(mobjballFruit.transform.position);
            Vector3 vFruit = _cam.WorldToScreenPoint(hitFruit.transform.position);
            // Grid cells from screen pixels: the struck fruit's, and the flying ball's.
            int fruitCol = (int)((vFruit.x - _xShift) / mfTileWidth);
            int fruitRow = (int)((vFruit.y - _yShift) / mfTileHeight);
            int ballCol = (int)((vBall.x - _xShift) / mfTileWidth);
            int ballRow = (int)((vBall.y - _yShift) / mfTileHeight);
            int tempiColNo = fruitCol;
            // A ball two or more rows below the struck fruit is pulled up to the row just under
            // it.
            if (fruitRow - ballRow >= 2)
            {
                if (fruitRow > ballRow)
                { 
                    ballRow = fruitRow - 1;
                }
            }
            // A ball one row above the fruit, with an empty cell at the fruit's column, is treated
            // as level with the fruit.
            if (ballRow > fruitRow)
            {
                if (ballRow - fruitRow == 1)
                {
                    if (!marrObjects[ballRow, tempiColNo])
                    {
                        ballRow = fruitRow;
                    }
                }
            }
            // Picks the landing column. If the rows differ, the ball moves one step diagonally:
            // inward near either edge band, otherwise toward the ball's side. If the rows match,
            // near an edge band with the fruit further inward than the ball, it moves one step
            // diagonally down; otherwise it moves two steps, to the side neighbour. Example with
            // zero shifts, _iColSift 0, 9 columns and 80 × 145 tiles: a fruit at (400, 1000) is
            // cell (6, 5) and a ball at (350, 880) is cell (6, 4). They share a row, neither is
            // near an edge, and the fruit is right of the ball, so the column becomes 3.
            if (ballRow != fruitRow)
            {
                if (tempiColNo < 2 * _iColSift + 1)
                {
                    tempiColNo = tempiColNo + 1;
                }
                else if (tempiColNo >= _iTotalColoumn - (2 * _iColSift + 1))
                {
                    tempiColNo = tempiColNo - 1;
                }
                else if (vFruit.x > vBall.x)
                {
                    tempiColNo = tempiColNo - 1;
                }
                else
                {
                    tempiColNo = tempiColNo + 1;
                }
            }
            else if ((tempiColNo <= 2 * _iColSift + 1) && (tempiColNo > ballCol))
            {
                tempiColNo--;
                ballRow--;
            }
            else if ((tempiColNo >= _iTotalColoumn - (2 * _iColSift + 2)) && (tempiColNo < ballCol))
            {
                tempiColNo++;
                ballRow--;
            }
            else if (vFruit.x > vBall.x)
            {
                tempiColNo -= 2;
            }
            else
            {
                tempiColNo += 2;
            }
            // A same-row touch does not stick when there is no upper-left or upper-right support,
            // no earlier wall hit, a different fruit name and a ball not tagged powerBall. In that
            // case the ball gets its launch velocity back and keeps flying.
            if ((fruitRow == ballRow) && (!mobjballFruit.GetComponent<BallHandler>()._bCollidedWithWall) && !(other.name == mobjballFruit.name) && (mobjballFruit.tag != "powerBall") && !isUpperLeftAndRightFruitPresents(ballRow, tempiColNo))
            {
                mobjballFruit.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                mobjballFruit.GetComponent<Rigidbody>().velocity = new Vector3(mvAppliedVelocity.x, mvAppliedVelocity.y, 0);
                return;
            }
            // If the chosen cell is taken, it tries the free side cell two columns toward the
            // ball, then the cell diagonally below. If the cell is still taken, its occupant is
            // destroyed to make room.
            if (marrObjects[ballRow, tempiColNo])
            {
                if (vBall.x < vFruit.x)
                {
                    if ((tempiColNo - 2 >= 0) && !marrObjects[ballRow, tempiColNo - 2])
                    {
                        tempiColNo = tempiColNo - 2;
                    }
                    else if ((tempiColNo - 1 >= 0) && (ballRow - 1 >= 0) && !marrObjects[ballRow - 1, tempiColNo - 1])
                    {
                        ballRow = ballRow - 1;
                        tempiColNo = tempiColNo - 1;
                    }
                }
                else if (vBall.x > vFruit.x)
                {
                    if ((tempiColNo + 2 < _iTotalColoumn) && !marrObjects[ballRow, tempiColNo + 2])
                    {
                        tempiColNo = tempiColNo + 2;
                    }
                    else if ((tempiColNo + 1 < _iTotalColoumn) && (ballRow - 1 >= 0) && !marrObjects[ballRow - 1, tempiColNo + 1])
                    {
                        ballRow = ballRow - 1;
                        tempiColNo = tempiColNo + 1;
                    }
                }
                if (marrObjects[ballRow, tempiColNo])
                {
                    Destroy(marrObjects[ballRow, tempiColNo]);
                    marrObjects[ballRow, tempiColNo] = null;
                }
            }

            // From here the shot is committed: the collider goes off and the ball is replaced by a
            // grid fruit at the cell centre.
            mobjballFruit.GetComponent<SphereCollider>().enabled = false;
            // Cell centre in pixels is column × tile width + half a tile + x shift, and the same
            // for rows. It is turned back into world space at the ball's screen depth.
            vBall = _cam.ScreenToWorldPoint(new Vector3((int)(tempiColNo * mfTileWidth) + mfTileWidth / 2 + _xShift, (int)(ballRow * mfTileHeight) + mfTileHeight / 2 + _yShift, vBall.z));
            GameObject fruitObject = Instantiate(_FruitPrefeb, vBall, Quaternion.identity) as GameObject;
            GameObject actualFruit = null;
            // A multicolour ball copies the name and tag of the fruit it struck, so it joins that
            // fruit's cluster.
            if (mobjballFruit.name == "MultiColor.png")
            {
                GameObject fruitPrefab = getFruitPreFeb(hitFruit.name);
                actualFruit = (GameObject)Instantiate(fruitPrefab);
                fruitObject.name = hitFruit.name;
                fruitObject.tag = hitFruit.tag;
                actualFruit.name = fruitObject.name;
            }
            else
            {
                GameObject fruitPrefab = getFruitPreFeb(mobjballFruit.name);
                actualFruit = (GameObject)Instantiate(fruitPrefab);
                fruitObject.name = mobjballFruit.name;
                fruitObject.tag = mobjballFruit.tag;
                actualFruit.name = fruitObject.name;
            }
            actualFruit.transform.position = fruitObject.transform.position;
            // The holder's spring joint holds the fruit, which gets half the shot's velocity so it
            // swings into place.
            fruitObject.GetComponent<SpringJoint>().connectedBody = actualFruit.GetComponent<Rigidbody>();
            actualFruit.transform.parent = fruitObject.transform;
            actualFruit.GetComponent<Rigidbody>().velocity = new Vector3(mvAppliedVelocity.x / 2, mvAppliedVelocity.y / 2, 0);
            mobjballFruit.GetComponent<SpriteData>().removeSprite();
            Destroy(mobjballFruit);
            mobjballFruit = null;
            // The new fruit is registered and marked, and miCheck restarts at 1 for the cluster
            // count.
            marrObjects[ballRow, tempiColNo] = fruitObject;
            miCheck = 1;
            marrBool[ballRow, tempiColNo] = true;
            //FIND CONNECTED FRUIT

            //Slicer Fruit
            if (fruitObject.name == "slicer.png")
            {
                // Slicer: marks the struck fruit, using its unadjusted cell, and the chains up
                // both diagonals from it, recording their ends for the spark lines. Each power-up
                // sets mbDestroy, so Update clears whatever the cluster size.
                miPowerUp = 1;
                mvStratSpark = marrObjects[fruitRow, fruitCol].transform.position;
                mvEndLeft = mvStratSpark;
                mvEndRight = mvStratSpark;
                marrBool[fruitRow, fruitCol] = true;
                checkLeftDiagonal(fruitRow, fruitCol);
                checkRightDiagonal(fruitRow, fruitCol);
                mbDestroy = true;
                _animationHandler.setAnimatioByFruitManager(4);
            }
            //pumpkin Fruit
            else if (fruitObject.name == "pumpkin.png")
            {
                // Pumpkin: marks two rings of neighbours around the placed pumpkin.
                miPowerUp = 2;
                marrBool[ballRow, tempiColNo] = true;
                checkSorrounding(ballRow, tempiColNo);
                GameObject pump = Instantiate(_sparkSurrounding, fruitObject.transform.position, Quaternion.identity) as GameObject;
                Destroy(pump, 1f);
                mbDestroy = true;
                _animationHandler.setAnimatioByFruitManager(4);
            }
            //RowCutter

            else if (fruitObject.name == "RowCutter.png")
            {
                // Row cutter: marks every fruit in the struck fruit's row.
                miPowerUp = 3;
                marrBool[fruitRow, fruitCol] = true;
                CheckRow(fruitRow, fruitCol);
                mbDestroy = true;
                _animationHandler.setAnimatioByFruitManager(4);
            }
            else
            {
                // Ordinary fruit: counts the same-name cluster, and three or more are cleared on
                // the next Update. Example: placing an apple next to two linked apples gives
                // miCheck 3.
                checkConnectedFruit(ballRow, tempiColNo, fruitObject.name);
                if (miCheck >= 3)
                {
                    mbDestroy = true;
                    _animationHandler.setAnimatioByFruitManager(4);
                }
                else
                {
                    // Too small to clear: marks are wiped for rows 0 to miRowMax and the board
                    // sifts without clearing anything.
                    for (int e = 0; e <= miRowMax; e++)
                    {
                        for (int p = 0; p <= _iTotalColoumn; p++)
                        {
                            marrBool[e, p] = false;
                        }
                    }
                    siftAllFruit();
                    _animationHandler.setAnimatioByFruitManager(4);
                }
            }
        }
    }
#endregion

    //flood fill algorithm for fruit with tag row 
    private void CheckRow(int row, int coloumn)
    {
        // Marks every occupied cell of the row across columns 0 to _iTotalColoumn.
        for (int i = 0; i <= _iTotalColoumn; i++)
        {
            if (!marrBool[row, i])
            {
                if (marrObjects[row, i])
                {
                    marrBool[row, i] = true;
                }
            }
        }
    }

    //flood fill algorithm for sorrouding objects from a position
    #region "flood fill sorrouding"
    private void checkSorrounding(int row, int coloumn)
    {
		// Marks 18 spots around the pumpkin: the six neighbours (0, ±2) and (±1, ±1), plus a
		// second ring (±2, 0), (0, ±4), (±1, ±3) and (±2, ±2). Rows outside 0 to _iTotalRow - 1
		// are skipped; only the lower column bound is tested. Nothing recurses, so only fruits in
		// these spots are marked.
		if(row < _iTotalRow && row >= 0 && coloumn - 2 >=0){
        	if (!marrBool[row, coloumn - 2])
        	{
            	if (marrObjects[row, coloumn - 2])
            	{
                	marrBool[row, coloumn - 2] = true;

            	}
        	}
		}
		if(row < _iTotalRow && row >= 0 && coloumn + 2 >=0)
		{
        	if (!marrBool[row, coloumn + 2])
        	{
            	if (marrObjects[row, coloumn + 2])
            	{
                	marrBool[row, coloumn + 2] = true;
            	}
        	}
		}
		if(row - 1 < _iTotalRow && row - 1 >=0 && coloumn - 1 >= 0)
		{
        	if (!marrBool[row - 1, coloumn - 1])
        	{
            	if (marrObjects[row - 1, coloumn - 1])
            	{
                	marrBool[row - 1, coloumn - 1] = true;
            	}
        	}
		}
		if(row - 1 < _iTotalRow && row - 1 >=0 && coloumn + 1 >=0)
		{
        	if (!marrBool[row - 1, coloumn + 1])
        	{
            	if (marrObjects[row - 1, coloumn + 1])
            	{
                	marrBool[row - 1, coloumn + 1] = true;
            	}
        	}
		}
		if(row + 1 < _iTotalRow && row + 1 >=0 && coloumn - 1 >=0)
		{
        	if (!marrBool[row + 1, coloumn - 1])
        	{
            	if (marrObjects[row + 1, coloumn - 1])
            	{
                	marrBool[row + 1, coloumn - 1] = true;
            	}
        	}
		}
		if(row + 1 < _iTotalRow && row + 1 >=0 && coloumn + 1 >=0)
		{
        	if (!marrBool[row + 1, coloumn + 1])
        	{
            	if (marrObjects[row + 1, coloumn + 1])
            	{
                	marrBool[row + 1, coloumn + 1] = true;
            	}
        	}
		}
		if(row + 2 < _iTotalRow && row + 2 >=0 && coloumn >= 0)
		{
        	if (!marrBool[row + 2, coloumn])
        	{
            	if (marrObjects[row + 2, coloumn])
            	{
                	marrBool[row + 2, coloumn] = true;
            	}
        	}
		}
		if(row - 2 < _iTotalRow && row - 2 >=0 && coloumn >= 0)
		{
        	if (!marrBool[row - 2, coloumn])
        	{
            	if (marrObjects[row - 2, coloumn])
            	{
                	marrBool[row - 2, coloumn] = true;
            	}
        	}
		}
		if(row < _iTotalRow && row >=0 && coloumn - 4 >=0)
		{
        	if (!marrBool[row, coloumn - 4])
        	{
            	if (marrObjects[row, coloumn - 4])
            	{
                	marrBool[row, coloumn - 4] = true;
            	}
        	}
		}
		if(row < _iTotalRow && row >=0 && coloumn + 4 >=0)
		{
        	if (!marrBool[row, coloumn + 4])
        	{
            	if (marrObjects[row, coloumn + 4])
            	{
                	marrBool[row, coloumn + 4] = true;
            	}
        	}
		}
		if(row - 1 < _iTotalRow && row - 1 >=0 && coloumn - 3 >=0)
		{
        	if (!marrBool[row - 1, coloumn - 3])
        	{
            	if (marrObjects[row - 1, coloumn - 3])
            	{
                	marrBool[row - 1, coloumn - 3] = true;
            	}
        	}
		}
		if(row - 1 < _iTotalRow && row - 1 >=0 && coloumn + 3 >=0)
		{
        	if (!marrBool[row - 1, coloumn + 3])
        	{
            	if (marrObjects[row - 1, coloumn + 3])
            	{
                	marrBool[row - 1, coloumn + 3] = true;
            	}
        	}
		}
		if(row + 1 < _iTotalRow && row + 1 >=0 && coloumn - 3 >=0)
		{
        	if (!marrBool[row + 1, coloumn - 3])
        	{
            	if (marrObjects[row + 1, coloumn - 3])
            	{
                	marrBool[row + 1, coloumn - 3] = true;
            	}
        	}
		}
		if(row + 1 < _iTotalRow && row + 1 >=0 && coloumn + 3 >=0)
		{
        	if (!marrBool[row + 1, coloumn + 3])
        	{
            	if (marrObjects[row + 1, coloumn + 3])
            	{
                	marrBool[row + 1, coloumn + 3] = true;
            	}
        	}
		}
		if(row + 2 < _iTotalRow && row + 2 >=0 && coloumn - 2 >=0)
		{
        	if (!marrBool[row + 2, coloumn - 2])
        	{
            	if (marrObjects[row + 2, coloumn - 2])
            	{
                	marrBool[row + 2, coloumn - 2] = true;
            	}
        	}
		}
		if(row + 2 < _iTotalRow && row + 2 >=0 && coloumn + 2 >=0)
		{
        	if (!marrBool[row + 2, coloumn + 2])
        	{
            	if (marrObjects[row + 2, coloumn + 2])
            	{
                	marrBool[row + 2, coloumn + 2] = true;
            	}
        	}
		}
		if(row - 2 < _iTotalRow && row - 2 >=0 && coloumn - 2 >=0)
		{
        	if (!marrBool[row - 2, coloumn - 2])
        	{
            	if (marrObjects[row - 2, coloumn - 2])
            	{
                	marrBool[row - 2, coloumn - 2] = true;
            	}
        	}
		}
		if(row - 2 < _iTotalRow && row - 2 >=0 && coloumn + 2 >=0)
		{
        	if (!marrBool[row - 2, coloumn + 2])
        	{
            	if (marrObjects[row - 2, coloumn + 2])
            	{
                	marrBool[row - 2, coloumn + 2] = true;
            	}
        	}
		}	        
    }
#endregion

    //flood fill algorithn for left diagonal sift
    #region "diagonal left"
    private void checkLeftDiagonal(int row, int coloumn)
    {
        // Walks the up-left diagonal one cell at a time, marking each fruit and keeping the last
        // one's position in mvEndLeft. The walk stops at the first empty or already marked cell,
        // or when it leaves the screen rows.
        row = row + 1;
        coloumn = coloumn - 1;
        if (row < _iTotalRow && coloumn >= 0)
        {
            if (!marrBool[row, coloumn])
            {
                if (marrObjects[row, coloumn])
                {
                    marrBool[row, coloumn] = true;
                    mvEndLeft = marrObjects[row, coloumn].transform.position;
                    checkLeftDiagonal(row, coloumn);
                }
            }

        }
    }
#endregion

    //flood fill algorith for right sift diagonal
    #region "diagonal right"
    private void checkRightDiagonal(int row, int coloumn)
    {
        // Mirror of checkLeftDiagonal going up-right and ending in mvEndRight; here only the row
        // limit is tested.
        row = row + 1;
        coloumn = coloumn + 1;
        if (row < _iTotalRow)
        {
            if (!marrBool[row, coloumn])
            {
                if (marrObjects[row, coloumn])
                {
                    marrBool[row, coloumn] = true;
                    mvEndRight = marrObjects[row, coloumn].transform.position;
                    checkRightDiagonal(row, coloumn);
                }
            }

        }
    }
    #endregion

	/// <summary>
	/// Recursive fill that marks every occupied cell linked to (row, coloumn) through the six
	/// neighbours. Update starts it from each fruit in row _iTotalRow + 1, so afterwards an
	/// unmarked fruit has no link to that row and is dropped.
	/// </summary>
	private void AddRemovableFruit(int row, int coloumn)
    {
        marrBool[row, coloumn] = true;
        AddFruit(row + 1, coloumn - 1);
        AddFruit(row + 1, coloumn + 1);
        AddFruit(row, coloumn - 2);
        AddFruit(row, coloumn + 2);
        AddFruit(row - 1, coloumn - 1);
        AddFruit(row - 1, coloumn + 1);
    }

    private void AddFruit(int row, int coloumn)
    {
		// Negative indices end the walk, and marked cells are not revisited, which keeps the
		// recursion finite.
		if ((coloumn < 0) || (row < 0))
            return;
        if (!marrBool[row, coloumn])
        {
            if (marrObjects[row, coloumn])
            {

                AddRemovableFruit(row, coloumn);

            }
        }
    }

    //flood fill algorithm for fruit checking
    #region "fruit connect checking"
    private void checkConnectedFruit(int row, int coloumn, string name)
    {
        // Six-way recursive flood fill. Each helper steps one cell, and that cell joins if it is
        // occupied, unmarked, and either named like the placed fruit or tagged "powerUp" or "9",
        // which match any fruit. Each join adds one to miCheck and marks the cell, so no cell is
        // counted twice.
        checkUpperLeft(row, coloumn, name);
        checkUpperRight(row, coloumn, name);
        checkLeft(row, coloumn, name);
        checkRight(row, coloumn, name);
        checkDownLeft(row, coloumn, name);
        checkDownRight(row, coloumn, name);
    }
    private void checkUpperLeft(int row, int coloumn, string name)
    {
        row++;
        coloumn--;
        if (coloumn < 0)
            return;
        if (!marrObjects[row, coloumn])
            return;
        string objTag = marrObjects[row, coloumn].tag;
        if (!marrBool[row, coloumn])
        {
            if ((marrObjects[row, coloumn].name == name) || (objTag == "powerUp") || (objTag == "9"))
            {
                // Only rows below _iTotalRow count toward a match; a cell at or above that row
                // ends the fill there.
                if (row < _iTotalRow)
                {
                    miCheck++;
                    marrBool[row, coloumn] = true;
                    checkUpperLeft(row, coloumn, name);
                    checkUpperRight(row, coloumn, name);
                    checkLeft(row, coloumn, name);
                    checkRight(row, coloumn, name);
                    checkDownLeft(row, coloumn, name);
                    checkDownRight(row, coloumn, name);
                }
            }
        }
    }
    private void checkUpperRight(int row, int coloumn, string name)
    {
        row = row + 1;
        coloumn = coloumn + 1;
        if (!marrObjects[row, coloumn])
            return;
        string objTag = marrObjects[row, coloumn].tag;
        if (!marrBool[row, coloumn])
        {
            if ((marrObjects[row, coloumn].name == name) || (objTag == "powerUp") || (objTag == "9"))
            {
                if (row < _iTotalRow)
                {
                    miCheck++;
                    marrBool[row, coloumn] = true;
                    checkUpperRight(row, coloumn, name);
                    checkUpperLeft(row, coloumn, name);
                    checkLeft(row, coloumn, name);
                    checkRight(row, coloumn, name);
                    checkDownRight(row, coloumn, name);
                    checkDownLeft(row, coloumn, name);
                }
            }
        }
    }
    private void checkLeft(int row, int coloumn, string name)
    {
        coloumn = coloumn - 2;
        if (coloumn < 0)
            return;
        if (!marrObjects[row, coloumn])
            return;
        string objTag = marrObjects[row, coloumn].tag;
        if (!marrBool[row, coloumn])
        {
            if ((marrObjects[row, coloumn].name == name) || (objTag == "powerUp") || (objTag == "9"))
            {

                if (row < _iTotalRow)
                {
                    miCheck++;
                    marrBool[row, coloumn] = true;
                    checkLeft(row, coloumn, name);
                    checkUpperLeft(row, coloumn, name);
                    checkUpperRight(row, coloumn, name);
                    checkDownLeft(row, coloumn, name);
                    checkDownRight(row, coloumn, name);
                    checkRight(row, coloumn, name);
                }
            }
        }
    }
    private void checkRight(int row, int coloumn, string name)
    {
        coloumn = coloumn + 2;
        if (!marrObjects[row, coloumn])
            return;
        string objTag = marrObjects[row, coloumn].tag;
        if (!marrBool[row, coloumn])
        {
            if ((marrObjects[row, coloumn].name == name) || (objTag == "powerUp") || (objTag == "9"))
            {

                if (row < _iTotalRow)
                {
                    miCheck++;
                    marrBool[row, coloumn] = true;
                    checkRight(row, coloumn, name);
                    checkUpperLeft(row, coloumn, name);
                    checkUpperRight(row, coloumn, name);
                    checkDownLeft(row, coloumn, name);
                    checkDownRight(row, coloumn, name);
                    checkLeft(row, coloumn, name);
                }



            }
        }
    }

    private void checkDownLeft(int row, int coloumn, string name)
    {
        row = row - 1;
        coloumn--;

        if ((coloumn < 0) || (row < 0))
            return;
        if (!marrObjects[row, coloumn])
            return;
        string objTag = marrObjects[row, coloumn].tag;
        if (!marrBool[row, coloumn])
        {
            if ((marrObjects[row, coloumn].name == name) || (objTag == "powerUp") || (objTag == "9"))
            {
                if (row < _iTotalRow)
                {
                    miCheck++;
                    marrBool[row, coloumn] = true;
                    checkDownLeft(row, coloumn, name);
                    checkDownRight(row, coloumn, name);
                    checkLeft(row, coloumn, name);
                    checkRight(row, coloumn, name);
                    checkUpperLeft(row, coloumn, name);
                    checkUpperRight(row, coloumn, name);
                }
            }
        }
    }
    private void checkDownRight(int row, int coloumn, string name)
    {
        row = row - 1;
        coloumn++;
        if (row < 0)
            return;
        if (!marrObjects[row, coloumn])
            return;
        string objTag = marrObjects[row, coloumn].tag;
        if (!marrBool[row, coloumn])
        {
            if ((marrObjects[row, coloumn].name == name) || (objTag == "powerUp") || (objTag == "9"))
            {
                if (row < _iTotalRow)
                {
                    miCheck++;
                    marrBool[row, coloumn] = true;
                    checkDownRight(row, coloumn, name);
                    checkDownLeft(row, coloumn, name);
                    checkLeft(row, coloumn, name);
                    checkRight(row, coloumn, name);
                    checkUpperRight(row, coloumn, name);
                    checkUpperLeft(row, coloumn, name);
                }
            }
        }
    }
#endregion

    //Shooting from gun to shoote ball
    #region "DragFruit onscreen and throw fruit"
    public void dragBallFruitDown(Vector3 dir)
    {
        // Commits the shot from a drag: further drags stop, and Update starts the 0.1 s timer that
        // launches along dir.
        mbForce = true;
        _bDragable = false;
        mbBallRealse = true;
        mvForceDirection = new Vector3(dir.x, dir.y, 0);
        // Chain hook: among fruits in rows below _iTotalRow tagged "9", picks the one whose
        // direction from the ball makes the smallest angle with the drag. Ties go to the later
        // cell in the scan. That fruit becomes mObjHooney, and its world position replaces the
        // direction. With none found, the target stays at the world origin.
        if (mobjballFruit.name == "chainHook.png")
        {
			Vector3 hookTarget = new Vector3(0,0,0);
			float angle = 0f;
			float smallestAngle = 180f;
            for (int i = 0; i < _iTotalRow; i++)
            {
                for (int j = 0; j <= _iTotalColoumn; j++)
                {
                    if (marrObjects[i, j])
                    {
                        if (marrObjects[i, j].tag == "9")
                        {
                            Vector2 start = new Vector2(marrObjects[i, j].transform.position.x, marrObjects[i, j].transform.position.y);
                            Vector2 end = new Vector2(mobjballFruit.transform.position.x, mobjballFruit.transform.position.y);
                            Vector2 toFruit = (start - end).normalized;
                            Vector2 dragDirection = new Vector2(dir.x, dir.y);

                            angle = Vector2.Angle(toFruit, dragDirection );
							if(angle <= smallestAngle)
							{
								smallestAngle = angle;
								hookTarget = marrObjects[i, j].transform.position;
								mObjHooney = marrObjects[i, j];
							}
                        }
                    }
                }
            }
			mvForceDirection = hookTarget;
        }
    }
    public void addForceOnBallFruit(Vector3 dir)
    {
		// A sound pref of 0 plays launch effect 5 through the main camera's AudioSource.
		if(PlayerPrefs.GetInt("sound") == 0)
		{
        	Camera.main.transform.GetComponent<AudioSource>().clip = mobjGuiHandler._audioEffect[5];
        	Camera.main.transform.GetComponent<AudioSource>().Play();
		}
        if (mobjballFruit)
        {
            // The hook does not use physics. It turns to face the target and MoveToScr carries it
            // there in 0.4 s with its collider off, trailing a new rope.
            if (mobjballFruit.name == "chainHook.png")
            {
                mObjlineRope = Instantiate(_LineRope) as GameObject;
                mObjlineRope.GetComponent<LineRope>()._vStartPos = mobjballFruit.transform.position;
                mObjlineRope.GetComponent<LineRope>()._vEndPos = mobjballFruit.transform.position;
                mObjlineRope.GetComponent<LineRope>()._sTag = "rope";
                Vector2 posDiff = new Vector2(dir.x, dir.y) - new Vector2(mobjballFruit.transform.position.x, mobjballFruit.transform.position.y);
                float angle = Mathf.Atan2(posDiff.y, posDiff.x);
                // Turns the direction into an angle measured from straight up. Example: a target
                // directly above gives atan2 90°, angle 0 and a 360° turn, so no change; a target
                // to the right gives angle 90 and a 270° turn.
                angle = 90 - angle * Mathf.Rad2Deg;
                mobjballFruit.transform.Rotate(new Vector3(0, 0, 360 - angle));
                mobjballFruit.GetComponent<SphereCollider>().enabled = false;
                MoveToScr mover = mobjballFruit.GetComponent<MoveToScr>();
                mover._end = new Vector2(dir.x, dir.y);
                mover._time = 0.4f;
                mover.beginMove();
            }
            else
            {
                if (mobjballFruit.name == "slicer.png" || mobjballFruit.name == "RowCutter.png")
                {
                    mobjballFruit.GetComponent<BallHandler>()._bRotate = true;
                }
                // Other balls fly under a new gravity-free Rigidbody with rotation frozen. Slicer
                // and row cutter balls also set BallHandler's rotate flag first.
                mobjballFruit.AddComponent<Rigidbody>();
                mobjballFruit.transform.GetComponent<Rigidbody>().useGravity = false;
                mobjballFruit.transform.GetComponent<Rigidbody>().freezeRotation = true;
                // Example: dir (0.3, 0.95) gives a velocity of (5.4, 17.1).
                mvAppliedVelocity = dir * 18;
                mobjballFruit.GetComponent<Rigidbody>().velocity = new Vector3(mvAppliedVelocity.x, mvAppliedVelocity.y, 0);
            }
        }
    }
#endregion

    /// <summary>
    /// Puts each grid fruit's first child back at its holder's centre, undoing spring sway, for
    /// rows 0 to miRowMax.
    /// </summary>
    public void setAllColliderToCenter()
    {
        for (int i = 0; i <= miRowMax; i++)
        {
            for (int j = 0; j <= _iTotalColoumn; j++)
            {
                if (marrObjects[i, j])
                {
                    marrObjects[i, j].transform.GetChild(0).transform.localPosition = new Vector3(0, 0, 0);
                }
            }
        }
    }

    //create obstacle level for arcade mode
    #region "Create Obstacle fruit"
    private void generateObstacleFruit()
    {
        // Pops the queue head from all four lists together and places it. This is done twice per
        // call, so two fruits go in per frame.
        if (_arrColorId.Count > 0)
        {
            int colorId = int.Parse(_arrColorId[0]);
            string fruitId = _arrFruitId[0];
            int rowNo = int.Parse(_arrRowNo[0]);
            int colNo = int.Parse(_arrColNo[0]);
            _arrColorId.RemoveAt(0);
            _arrFruitId.RemoveAt(0);
            _arrRowNo.RemoveAt(0);
            _arrColNo.RemoveAt(0);
            createObstacleFruit(colorId, fruitId, rowNo, colNo);
        }
        // When this second look finds the queue empty, generation ends. In Arcade mode power
        // fruits are added to the filled board, and the flag is cleared so Update stops calling
        // this.
        if (_arrColorId.Count > 0)
        {
            int colorId = int.Parse(_arrColorId[0]);
            string fruitId = _arrFruitId[0];
            int rowNo = int.Parse(_arrRowNo[0]);
            int colNo = int.Parse(_arrColNo[0]);
            _arrColorId.RemoveAt(0);
            _arrFruitId.RemoveAt(0);
            _arrRowNo.RemoveAt(0);
            _arrColNo.RemoveAt(0);
            createObstacleFruit(colorId, fruitId, rowNo, colNo);
        }
        else
        {
            string playmode = PlayerPrefs.GetString("playMode");
            if (playmode == "Arcade")
            {
                generatePowerFruit();
            }
            _bGenerateObsFruit = false;
        }
    }

    public void createObstacleFruit(int colourId, string fruitId, int rowNo, int colNo)
    {
        // Turns level coordinates into grid indices. Example with both offsets 0: level (0, 3)
        // becomes column 7 and (1, 3) becomes column 6, so odd level rows sit half a fruit to the
        // left. The row offset then lifts the fruit into place.
        colNo = colNo + _iColSift;
        if ((rowNo % 2) == 0)
        {
            colNo = 2 * colNo + 1;
        }
        else
        {
            colNo = 2 * colNo;
        }

        rowNo = rowNo + _iRowSift;
        // A taken cell keeps its fruit, and the new one is skipped.
        if (marrObjects[rowNo, colNo])
            return;
        // Cell centre in pixels, turned into world space; z comes from the holder prefab.
        Vector2 vPos = new Vector3(colNo * mfTileWidth + mfTileWidth / 2 + _xShift, rowNo * mfTileHeight + mfTileHeight / 2 + _yShift);
        vPos = _cam.ScreenToWorldPoint(vPos);
        GameObject fruitObject = null;
        fruitObject = (GameObject)Instantiate(_FruitPrefeb, new Vector3(vPos.x, vPos.y, _FruitPrefeb.transform.position.z), Quaternion.identity);
        // fruitId becomes the holder's tag. The match fill treats tag "9" as a wild card, and the
        // hook and the end-of-round check look for it.
        fruitObject.tag = fruitId;
        GameObject actualFruit = null;
        // Colour ids 1 to 9 pick the fruit prefab and its name.
        if (colourId == 1)
        {
            actualFruit = Instantiate(_tomato) as GameObject;
            fruitObject.name = "Tomato.png";
        }
        else if (colourId == 2)
        {
            actualFruit = Instantiate(_mango) as GameObject;
            fruitObject.name = "Mango.png";
        }
        else if (colourId == 3)
        {
            actualFruit = Instantiate(_orange) as GameObject;
            fruitObject.name = "Orange.png";
        }
        else if (colourId == 4)
        {
            actualFruit = Instantiate(_grapes) as GameObject;
            fruitObject.name = "Grapes.png";
        }
        else if (colourId == 5)
        {
            actualFruit = Instantiate(_leman) as GameObject;
            fruitObject.name = "Leman.png";
        }
        else if (colourId == 6)
        {
            actualFruit = Instantiate(_apple) as GameObject;
            fruitObject.name = "Apple.png";
        }
        else if (colourId == 7)
        {
            actualFruit = Instantiate(_woodApple) as GameObject;
            fruitObject.name = "WoodApple.png";
        }
        else if (colourId == 8)
        {
            actualFruit = Instantiate(_coconut) as GameObject;
            fruitObject.name = "Cocanut.png";
        }
        else if (colourId == 9)
        {
            actualFruit = Instantiate(_honey) as GameObject;
            fruitObject.name = "Honey.png";
        }
        if (fruitObject)
        {
            // Keeps miRowMax at the highest filled row so board loops reach it.
            if (rowNo > miRowMax)
            {
                miRowMax = rowNo;
            }
            if (marrObjects[rowNo, colNo])
            {
                Destroy(marrObjects[rowNo, colNo]);
                marrObjects[rowNo, colNo] = null;
            }
            actualFruit.transform.position = fruitObject.transform.position;
            fruitObject.GetComponent<SpringJoint>().connectedBody = actualFruit.GetComponent<Rigidbody>();
            actualFruit.name = fruitObject.name;
            actualFruit.transform.parent = fruitObject.transform;
            marrObjects[rowNo, colNo] = fruitObject;
        }
    }
#endregion

    //return object reference of ball fruit
    public GameObject getBallFruit()
    {
        return mobjballFruit;
    }

    //rerurn object reference of next fruit
    public GameObject getNextFruit()
    {
        return mobjNextFruit;
    }

    //after ball movement on hand is over shoot the fruit
    private void onBallFruitMoveMentComplete()
    {
        // Callback of the CustomTimer 0.1 s after release: it stops the pre-launch nudge and
        // launches.
        mbForce = false;
        addForceOnBallFruit(mvForceDirection);
    }
    
    /// <summary>
    /// Counts one fruit of a kind for this session; coconut, power-ups and other names are not
    /// counted.
    /// </summary>
    private void checkAchievementFruit(string fruit)
    {
        if (fruit == "Tomato.png")
        {
            miTomato++;
        }
        else if (fruit == "Mango.png")
        {
            miMango++;
        }
        else if (fruit == "Orange.png")
        {
            miOrange++;
        }
        else if (fruit == "Grapes.png")
        {
            miGrapes++;
        }
        else if (fruit == "Leman.png")
        {
            miLeman++;
        }
        else if (fruit == "Apple.png")
        {
            miApple++;
        }
        else if (fruit == "WoodApple.png")
        {
            miWoodapple++;
        }
        else if (fruit == "Honey.png")
        {
            miHoney++;
        }
    }

    // Update is called once per frame
    #region "Ball Shoot Update "
    private void Update()
    {
        // Before launch, the ball is nudged each frame by a vector built from this manager's
        // position, with y lowered by Time.deltaTime. The first such frame starts the 0.1 s
        // CustomTimer whose callback launches the ball.
        if (mbForce)
        {
            if (mobjballFruit)
            {
                mobjballFruit.transform.Translate(new Vector3(transform.position.x, transform.position.y - Time.deltaTime, transform.position.z));
                if (mbBallRealse)
                {
                    mbBallRealse = false;
                    GetComponent<CustomTimer>()._duration = 0.1f;
                    GetComponent<CustomTimer>().Begin();
                    GetComponent<CustomTimer>()._callBackFunction = new CustomTimer.CallBack(onBallFruitMoveMentComplete);
                }
            }
        }
        if (_bGenerateObsFruit)
        {
            generateObstacleFruit();
        }
        // The rope's start follows the flying hook each frame.
        if (mObjlineRope)
        {
            mObjlineRope.GetComponent<LineRope>()._vStartPos = mobjballFruit.transform.position;
        }
        bool bSift = false;
        if (mObjHooney)
        {
            // A hooked honey whose tag reads "0" scores 50 and is removed with a point and star
            // effect; this also requests the end-of-round check below.
            if (mObjHooney.tag == "0")
            {
                miScore = miScore + 50;
                GameObject point = Instantiate(_point, mObjHooney.transform.position, _point.transform.rotation) as GameObject;
                Destroy(point, 1f);
                Destroy(point, 0.5f);
                GameObject star = Instantiate(_sparkStar, mObjHooney.transform.position, Quaternion.identity) as GameObject;
                Destroy(star, 0.25f);
                Destroy(mObjHooney);
                mObjHooney = null;
                bSift = true;
            }
        }
        // Falling fruit is scored and removed once it reaches a tag "0" object or leaves the
        // screen on the left, right or bottom.
        for (int i = 0; i <= miRowMax; i++)
        {
            for (int j = 0; j <= _iTotalColoumn; j++)
            {
                if (marrObjFall[i, j])
                {
                    Vector3 childScreenPos = (marrObjFall[i, j].transform.GetChild(0)).position;
                    childScreenPos = Camera.main.WorldToScreenPoint(childScreenPos);
                    Vector3 screenPos = marrObjFall[i, j].transform.position;
                    screenPos = Camera.main.WorldToScreenPoint(screenPos);
                    string childTag = marrObjFall[i, j].transform.GetChild(0).tag;
                    string objctTag = marrObjFall[i, j].tag;
                    if (childTag == "0" || (objctTag == "0") || ((childScreenPos.x > Screen.width)
                    || (screenPos.x > Screen.width) || (childScreenPos.x < 0) || (screenPos.x < 0) || (childScreenPos.y < 0)
                    || (screenPos.y < 0)))
                    {
                        GameObject point = Instantiate(_point, marrObjFall[i, j].transform.position, _point.transform.rotation) as GameObject;
                        Destroy(point, 0.5f);
                        GameObject star = Instantiate(_sparkStar, marrObjFall[i, j].transform.position, Quaternion.identity) as GameObject;
                        Destroy(star, 0.25f);
                        checkAchievementFruit(marrObjFall[i, j].name);
                        Destroy(marrObjFall[i, j]);
                        marrObjFall[i, j] = null;
                        bSift = true;
                        miScore = miScore + 50;
                    }
                }
            }
        }
        string playMode = PlayerPrefs.GetString("playMode");
        // Outside Arcade mode, after something was scored this frame, a board with no object
        // tagged "9" ends the round. Every fruit in rows 0 to _iTotalRow is destroyed. If a ball
        // is held, it and the preview are removed with stars and animation signal 5 is sent.
        if (bSift && playMode != "Arcade")
        {
            GameObject honey = GameObject.FindGameObjectWithTag("9");
            if (!honey)
            {
                for (int i = 0; i <= _iTotalRow; i++)
                {
                    for (int j = 0; j <= _iTotalColoumn; j++)
                    {
                        if (marrObjects[i, j])
                        {
                            Destroy(marrObjects[i, j]);
                            marrObjects[i, j] = null;
                        }
                    }
                }
                if (mobjballFruit)
                {
                    GameObject star = Instantiate(_sparkStar, mobjballFruit.transform.position, Quaternion.identity) as GameObject;
                    Destroy(star, 0.3f);
                    mobjballFruit.GetComponent<SpriteData>().removeSprite();
                    Destroy(mobjballFruit);
                    mobjballFruit = null;
                    if (mobjNextFruit)
                    {
                        GameObject star1 =Instantiate(_sparkStar, mobjNextFruit.transform.position, Quaternion.identity) as GameObject;
                        Destroy(star1, 0.3f);
                        mobjNextFruit.GetComponent<SpriteData>().removeSprite();
                        Destroy(mobjNextFruit);
                        mobjNextFruit = null;
                    }
                    _animationHandler.setAnimatioByFruitManager(5);
                }
            }
        }
        // bLine asks for a 0.52 s pause before sifting so line effects can play.
        bool bLine = false;
        // Clear pass: first remove marked cells, then drop fruit cut off from the anchor row, then
        // score combos and sift.
        if (mbDestroy)
        {
            mbDestroy = false;
            marrString.Clear();
            int counterBubble = 0;
            int clearedCount = 0;
            string fruitName = null;
            for (int i = 0; i <= _iTotalRow; i++)
            {
                for (int j = 0; j <= _iTotalColoumn; j++)
                {
                    if (marrBool[i, j])
                    {
                        if (marrObjects[i, j])
                        {
                            // A normal match clears every marked fruit here. After a power-up only
                            // fruit tagged "9" are cleared here, and the rest go through the
                            // power-up branch below.
                            if (miPowerUp == 0 || marrObjects[i, j].tag == "9")
                            {
                                counterBubble = counterBubble + 1;
                                fruitName = marrObjects[i, j].name;
                                checkAchievementFruit(fruitName);
                                if (fruitName == "Grapes.png")
                                {
                                    // clearedCount counts cleared fruits of any kind. Every third
                                    // one spawns a burst effect in the colour of the fruit that
                                    // completed the three.
                                    clearedCount = clearedCount + 1;
                                    if (clearedCount >= 3)
                                    {
                                        clearedCount = 0;
                                        GameObject blast = Instantiate(_fruitBlastGrape, marrObjects[i, j].transform.position, Quaternion.identity) as GameObject;
                                        Destroy(blast, 1f);
                                    }
                                }
                                else if (fruitName == "Orange.png")
                                {
                                    clearedCount = clearedCount + 1;
                                    if (clearedCount >= 3)
                                    {
                                        clearedCount = 0;
                                        GameObject blast = Instantiate(_fruitBlastOrange, marrObjects[i, j].transform.position, Quaternion.identity) as GameObject;
                                        Destroy(blast, 1f);
                                    }
                                }
                                else if (fruitName == "Tomato.png")
                                {
                                    clearedCount = clearedCount + 1;
                                    if (clearedCount >= 3)
                                    {
                                        clearedCount = 0;
                                        GameObject blast = Instantiate(_fruitBlastTomato, marrObjects[i, j].transform.position, Quaternion.identity) as GameObject;
                                        Destroy(blast, 1.5f);
                                    }
                                }
                                else if (fruitName == "WoodApple.png")
                                {
                                    clearedCount = clearedCount + 1;
                                    if (clearedCount >= 3)
                                    {
                                        clearedCount = 0;
                                        GameObject blast = Instantiate(_fruitBlastGApple, marrObjects[i, j].transform.position, Quaternion.identity) as GameObject;
                                        Destroy(blast, 1f);
                                    }
                                }
                                else if (fruitName == "Leman.png")
                                {
                                    clearedCount = clearedCount + 1;
                                    if (clearedCount >= 3)
                                    {
                                        clearedCount = 0;
                                        GameObject blast = Instantiate(_fruitBlastLemon, marrObjects[i, j].transform.position, Quaternion.identity) as GameObject;
                                        Destroy(blast, 1f);
                                    }
                                }
                                else if (fruitName == "Mango.png")
                                {
                                    clearedCount = clearedCount + 1;
                                    if (clearedCount >= 3)
                                    {
                                        clearedCount = 0;
                                        GameObject blast = Instantiate(_fruitBlastMango, marrObjects[i, j].transform.position, Quaternion.identity) as GameObject;
                                        Destroy(blast, 1f);
                                    }
                                }
                                else if (fruitName == "Apple.png")
                                {
                                    clearedCount = clearedCount + 1;
                                    if (clearedCount >= 3)
                                    {
                                        clearedCount = 0;
                                        GameObject blast = Instantiate(_fruitBlastApple, marrObjects[i, j].transform.position, Quaternion.identity) as GameObject;
                                        Destroy(blast, 1f);
                                    }
                                }
                                else
                                {
                                    clearedCount = clearedCount + 1;
                                    if (clearedCount >= 3)
                                    {
                                        clearedCount = 0;
                                        GameObject blast = Instantiate(_sparkBlast, marrObjects[i, j].transform.position, Quaternion.identity) as GameObject;
                                        Destroy(blast, 0.7f);
                                    }
                                }
                                // Each cleared fruit scores 50 and shows a hanging point and a
                                // sparkle.
                                GameObject point = Instantiate(_pointHanging, marrObjects[i, j].transform.position, _pointHanging.transform.rotation) as GameObject;
                                Destroy(point, 0.5f);
                                Instantiate(_sparkle, marrObjects[i, j].transform.position, _pointHanging.transform.rotation);
                                miScore = miScore + 50;
                                // Cleared power-ups take effect. Time adds _extraTime seconds and
                                // shows a mover at the fruit's viewport position; for example,
                                // screen (360, 640) on 720 × 1280 gives (0.5, 0.5). Any other
                                // power-up is queued in _animationHandler._arrPower.
                                if (marrObjects[i, j].tag == "powerUp")
                                {
                                    if(marrObjects[i, j].name == "timePower.png")
									{
                    					_gamePlayBtnHandler.addTime(_extraTime);
                    					GameObject timeMover = Instantiate(_timeMover) as GameObject; 
			                            Vector3 screenPos = Camera.main.WorldToScreenPoint(marrObjects[i, j].transform.position);
                                        timeMover.transform.position = new Vector3(screenPos.x/Screen.width, screenPos.y/Screen.height, 0f);
			                            Destroy(timeMover, 0.7f);
									}
									else
									{
                                    	_animationHandler._arrPower.Add(marrObjects[i, j].name);
									}
                                }

                                Destroy(marrObjects[i, j]);
                                marrObjects[i, j] = null;
                            }
                        }
                    }
                    // Power-up clears: each remaining marked fruit shows a blast, and the slicer
                    // also draws both spark lines, once per fruit. Marked power-up fruits drop
                    // with gravity and take effect instead of being destroyed; the others are
                    // destroyed.
                    if (marrBool[i, j])
                    {
                        if (marrObjects[i, j])
                        {
                            if (miPowerUp > 0)
                            {
                                counterBubble = counterBubble + 1;
                                fruitName = marrObjects[i, j].name;
                                GameObject point = Instantiate(_sparkBlast, marrObjects[i, j].transform.position, Quaternion.identity) as GameObject;
                                Destroy(point, 0.5f);
                                if (miPowerUp == 1)
                                {
                                    bLine = true;
                                    GameObject leftLine = Instantiate(_LineSpark) as GameObject;
                                    leftLine.GetComponent<LineSpark>()._vStartPos = mvStratSpark;
                                    leftLine.GetComponent<LineSpark>()._vEndPos = mvEndLeft;
                                    Destroy(leftLine, 0.5f);
                                    GameObject rightLine = Instantiate(_LineSpark) as GameObject;
                                    rightLine.GetComponent<LineSpark>()._vStartPos = mvStratSpark;
                                    rightLine.GetComponent<LineSpark>()._vEndPos = mvEndRight;
                                    Destroy(rightLine, 0.5f);
                                }
                                if (marrObjects[i, j].tag == "powerUp")
                                {
                                    // A faller already in that slot is destroyed first, so each
                                    // slot holds one object.
                                    if (marrObjFall[i, j])
                                    {
                                        Destroy(marrObjFall[i, j]);
                                        marrObjFall[i, j] = null;
                                    }
                                    marrObjFall[i, j] = marrObjects[i, j];
                                    marrObjects[i, j] = null;
                                    GameObject go = marrObjFall[i, j].transform.GetChild(0).gameObject;
                                    marrObjFall[i, j].transform.position = new Vector3(marrObjFall[i, j].transform.position.x, marrObjFall[i, j].transform.position.y, -3f);
                                    if (marrObjFall[i, j].GetComponent<Rigidbody>())
                                    {
                                        go.GetComponent<Rigidbody>().useGravity = true;
                                        go.GetComponent<Rigidbody>().mass = 5000f;
                                        go.GetComponent<Rigidbody>().isKinematic = false;
                                        marrObjFall[i, j].GetComponent<Rigidbody>().useGravity = true;
                                        marrObjFall[i, j].GetComponent<Rigidbody>().isKinematic = false;
                                    }
                                    else
                                        marrObjFall[i, j].AddComponent<Rigidbody>();

                                    marrObjFall[i, j].GetComponent<Rigidbody>().mass = 5000f;
                                    if (marrObjFall[i, j].name == "timePower.png")
                                    {
                                        _gamePlayBtnHandler.addTime(_extraTime);
                    					GameObject timeMover = Instantiate(_timeMover) as GameObject; 
			                            Vector3 screenPos = Camera.main.WorldToScreenPoint(marrObjFall[i, j].transform.position);
                                        timeMover.transform.position = new Vector3(screenPos.x/Screen.width, screenPos.y/Screen.height, 0f);
			                            Destroy(timeMover, 0.7f);
                                    }
                                    else
                                    {
                                        _animationHandler._arrPower.Add(marrObjFall[i, j].name);
                                    }
                                }
                                else
                                {
                                    Destroy(marrObjects[i, j]);
                                    marrObjects[i, j] = null;
                                }
                            }
                        }
                    }
                    // Marks are reset cell by cell across rows 0 to _iTotalRow so the anchor fill
                    // below starts clean.
                    marrBool[i, j] = false;
                }
            }
            // Only the name of the last cleared fruit is recorded, and only if more than four were
            // cleared, so a big cluster adds one entry to the combo count.
            if (!marrString.Contains(fruitName))
            {
                if (counterBubble > 4)
                    marrString.Add(fruitName);
            }
            miPowerUp = 0;
            // The anchor fill marks every fruit linked to row _iTotalRow + 1.
            for (int col = 0; col <= _iTotalColoumn; col++)
            {
                if (marrObjects[_iTotalRow + 1, col])
                {
                    AddRemovableFruit(_iTotalRow + 1, col);
                }
            }
            // Each unmarked fruit in rows 0 to miRowMax is detached into marrObjFall. A faller
            // already in that slot is replaced. Power-ups dropped this way still take effect, and
            // each distinct dropped name joins marrString.
            for (int i = 0; i <= miRowMax; i++)
            {
                for (int j = 0; j <= _iTotalColoumn; j++)
                {
                    if (!marrBool[i, j])
                    {
                        if (marrObjects[i, j] != null)
                        {
                            if (marrObjFall[i, j])
                            {
                                Destroy(marrObjFall[i, j]);
                                marrObjFall[i, j] = null;
                            }
                            marrObjFall[i, j] = marrObjects[i, j];
                            marrObjects[i, j] = null;
                            // Fruit from row _iTotalRow - 1 up is first moved down to the centre
                            // height of row _iTotalRow - 2, keeping its x, before it starts
                            // falling.
                            if (i >= _iTotalRow - 1)
                            {
                                Vector2 vPos = new Vector2(0, (_iTotalRow - 2) * mfTileHeight + mfTileHeight / 2 + _yShift);
                                vPos = _cam.ScreenToWorldPoint(vPos);
                                marrObjFall[i, j].transform.position = new Vector3(marrObjFall[i, j].transform.position.x, vPos.y, marrObjFall[i, j].transform.position.z);
                            }
                            // At z -3 the holder and its fruit get gravity and the kinematic flag
                            // off, with mass 5000. A holder without a Rigidbody gets one added.
                            GameObject go = marrObjFall[i, j].transform.GetChild(0).gameObject;
                            marrObjFall[i, j].transform.position = new Vector3(marrObjFall[i, j].transform.position.x, marrObjFall[i, j].transform.position.y, -3f);
                            if (marrObjFall[i, j].GetComponent<Rigidbody>())
                            {
                                go.GetComponent<Rigidbody>().useGravity = true;
                                go.GetComponent<Rigidbody>().mass = 5000f;
                                go.GetComponent<Rigidbody>().isKinematic = false;
                                marrObjFall[i, j].GetComponent<Rigidbody>().useGravity = true;
                                marrObjFall[i, j].GetComponent<Rigidbody>().isKinematic = false;
                            }
                            else
                                marrObjFall[i, j].AddComponent<Rigidbody>();
                            marrObjFall[i, j].GetComponent<Rigidbody>().mass = 5000f;
                            if (marrObjFall[i, j].tag == "powerUp")
                            {
                                if (marrObjFall[i, j].name == "timePower.png")
                                {
                                    _gamePlayBtnHandler.addTime(_extraTime);
                    				GameObject timeMover = Instantiate(_timeMover) as GameObject; 
			                        Vector3 screenPos = Camera.main.WorldToScreenPoint(marrObjFall[i, j].transform.position);
                                    timeMover.transform.position = new Vector3(screenPos.x/Screen.width, screenPos.y/Screen.height, 0f);
			                        Destroy(timeMover, 0.7f);
                                }
                                else
                                {
                                    _animationHandler._arrPower.Add(marrObjFall[i, j].name);
                                }
                            }
                            if (!marrString.Contains(marrObjFall[i, j].name))
                            {
                                marrString.Add(marrObjFall[i, j].name);
                            }
                        }
                    }
                    marrBool[i, j] = false;
                }
            }
            // The combo level is the number of distinct names. More than 4 gives the x5 texture,
            // more than 3 x4, more than 2 texture 1 and more than 1 texture 0, each scoring 200
            // per name. Example: three names give comboTex[1], sound 0 and 600 points. One name or
            // none plays sound 4 instead. Only x4 and x5 add to the achievement counters.
            if (marrString.Count > 1)
            {
                bLine = true;
            }
            if (marrString.Count <= 1)
            {
				if(PlayerPrefs.GetInt("sound") == 0)
				{
                	Camera.main.transform.GetComponent<AudioSource>().clip = mobjGuiHandler._audioEffect[4];
                	Camera.main.transform.GetComponent<AudioSource>().Play();
				}
            }
            if (marrString.Count > 4)
            {
                miXFiveMultiplyer = miXFiveMultiplyer + 1;
                GameObject x5 = Instantiate(_combo, _combo.transform.position, Quaternion.identity) as GameObject;
                x5.GetComponent<GUITexture>().texture = _comboTex[3];
                GameObject x5Effect = Instantiate(_comboEffect, _comboEffect.transform.position, Quaternion.identity) as GameObject;
                Destroy(x5Effect, 0.5f);
                miScore = miScore + 200 * marrString.Count;
                marrString.Clear();
				if(PlayerPrefs.GetInt("sound") == 0)
				{
                	Camera.main.transform.GetComponent<AudioSource>().clip = mobjGuiHandler._audioEffect[2];
                	Camera.main.transform.GetComponent<AudioSource>().Play();
				}
            }
            else if (marrString.Count > 3)
            {
                miXFourMultiplyer = miXFourMultiplyer + 1;
                GameObject x4 = Instantiate(_combo, _combo.transform.position, Quaternion.identity) as GameObject;
                x4.GetComponent<GUITexture>().texture = _comboTex[2];
                GameObject x4Effect = Instantiate(_comboEffect, _comboEffect.transform.position, Quaternion.identity) as GameObject;
                Destroy(x4Effect, 0.5f);
                miScore = miScore + 200 * marrString.Count;
                marrString.Clear();
				if(PlayerPrefs.GetInt("sound") == 0)
				{
                	Camera.main.transform.GetComponent<AudioSource>().clip = mobjGuiHandler._audioEffect[1];
                	Camera.main.transform.GetComponent<AudioSource>().Play();
				}
            }
            else if (marrString.Count > 2)
            {
                GameObject x3 = Instantiate(_combo, _combo.transform.position, Quaternion.identity) as GameObject;
                x3.GetComponent<GUITexture>().texture = _comboTex[1];
                GameObject x3Effect = Instantiate(_comboEffect, _comboEffect.transform.position, Quaternion.identity) as GameObject;
                Destroy(x3Effect, 0.5f);
                miScore = miScore + 200 * marrString.Count;
                marrString.Clear();
				if(PlayerPrefs.GetInt("sound") == 0)
				{
                	Camera.main.transform.GetComponent<AudioSource>().clip = mobjGuiHandler._audioEffect[0];
                	Camera.main.transform.GetComponent<AudioSource>().Play();
				}
            }
            else if (marrString.Count > 1)
            {
                GameObject x2 = Instantiate(_combo, _combo.transform.position, Quaternion.identity) as GameObject;
                x2.GetComponent<GUITexture>().texture = _comboTex[0];
                GameObject x2Effect = Instantiate(_comboEffect, _comboEffect.transform.position, Quaternion.identity) as GameObject;
                Destroy(x2Effect, 0.5f);
                miScore = miScore + 200 * marrString.Count;
                marrString.Clear();
				if(PlayerPrefs.GetInt("sound") == 0)
				{
                	Camera.main.transform.GetComponent<AudioSource>().clip = mobjGuiHandler._audioEffect[2];
                	Camera.main.transform.GetComponent<AudioSource>().Play();
				}
            }

            // Starts the board sift unless one is already waiting; _animationHandler._bSiftFruits
            // stays true until the sift releases it.
            if (!mbSiftFruitCalled)
            {
                _animationHandler._bSiftFruits = true;
                if (bLine)
                {
                    mbSiftFruitCalled = true;
                    StartCoroutine(GiveDelayToSiftFruit(0.52f));
                }
                else
                {
                    siftAllFruit();
                }
            }

        }

        //swap the carried fruit with the next fruit when the next fruit is tapped
        #region "itself in air"
        if (Input.GetMouseButtonDown(0))
        {
            // While the carried ball has no Rigidbody, tapping the preview swaps it with the
            // carried ball. In Arcade mode no preview exists, so no swap happens.
            if (mobjballFruit)
            {
                if (!mobjballFruit.GetComponent<Rigidbody>())
                {
                    RaycastHit hit;
                    Ray ray = _cam.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, out hit))
                    {
                        GameObject recipient = hit.collider.gameObject;
                        if ((mobjNextFruit) && (recipient == mobjNextFruit))
                        {
                            string ballName = mobjballFruit.name;
                            mobjballFruit.GetComponent<SpriteData>().removeSprite();
                            Destroy(mobjballFruit);
                            mobjballFruit = null;
                            // createNextBallFruit promotes the old preview to the hand and makes
                            // the old ball the new preview, tagged "nextFruit".
                            createNextBallFruit(ballName, "nextFruit");
                        }
                    }
                }
            }
        }
#endregion
    }
#endregion

    //delay for fruit Sifting
    private IEnumerator GiveDelayToSiftFruit(float time)
    {
        // Waits for the line effects, releases the guard, then sifts.
        yield return new WaitForSeconds(time);
        mbSiftFruitCalled = false;
        siftAllFruit();
    }

    //to generate new fruit level obstacle delayed for some seconds
    private IEnumerator generateNewFruitPattern(float time)
    {
        yield return new WaitForSeconds(time);
        // A new pattern is requested only if destroy has not cleared the flag in the meantime;
        // signal 5 goes to _animationHandler.
        if (mbGenerateFruit)
        {
            mbGenerateFruit = false;
            _animationHandler.setAnimatioByFruitManager(5);
        }
    }

    //Sifting all the fruit in arcade mode according to bear animation to show pull down of string in arcade mode
    #region "Sift all fruits"
    public void siftAllFruit()
    {
        // Blocked while obstacles are still being placed; the sift flag is released so play can go
        // on.
        if (_bGenerateObsFruit)
        {
            _animationHandler._bSiftFruits = false;
            return;
        }
        bool bEmpty = true;
        mislideDown = 0;
        // Counts empty rows from the first visible row upward until a filled row appears. It stops
        // early once the top row would fall below _iTotalRow - 1. Example: _iTotalRow 8, 5 visible
        // rows, rows 3 and 4 empty, row 5 filled and miRowMax 20 give mislideDown 2.
        for (int i = _iTotalRow - _irowVisible; i < miRowMax; i++)
        {
            for (int j = 0; j <= _iTotalColoumn; j++)
            {
                if (marrObjects[i, j])
                {
                    bEmpty = false;
                    break;
                }
            }
            if (!bEmpty)
            {
                break;
            }
            mislideDown++;
            if ((miRowMax - mislideDown) < (_iTotalRow - 1))
            {
                mislideDown--;
                break;
            }
        }
        // If nothing can slide but row (visible start − 4) is occupied, the board shifts up by 2
        // rows instead, where the negative value means upward. The shift is made only while the
        // new top row stays inside the arrays (below 3 × _iTotalRow); else the sift flag is
        // released below and play goes on.
        if (mislideDown == 0)
        {
            for (int j = 0; j <= _iTotalColoumn; j++)
            {
                if (marrObjects[_iTotalRow - _irowVisible - 4, j])
                {
                    mislideDown = -2;
                    break;
                }
            }
        }
        // After a downward slide the top row must stay at or above _iTotalRow + 2, so the slide
        // shrinks until it fits or reaches 0.
        if (mislideDown > 0)
        {
            while ((miRowMax - mislideDown) < (_iTotalRow + 2))
            {
                mislideDown--;
                if (mislideDown == 0)
                {
                    break;
                }
            }
        }
        // Example continued: 20 - 2 = 18 lies in [10, 24), so everything moves two rows down over
        // 2/14 ≈ 0.14 s and miRowMax becomes 18.
        if ((mislideDown != 0) && ((miRowMax - mislideDown) >= (_iTotalRow + 2)) && ((miRowMax - mislideDown) < (3 * _iTotalRow)))
        {
            float time = 0f;
            if (mislideDown > 0)
            {
                // Downward moves scan from the bottom row up, so each destination row has already
                // been emptied before it is written.
                for (int i = 0; i <= miRowMax; i++)
                {
                    for (int j = 0; j <= _iTotalColoumn; j++)
                    {
                        if (marrObjects[i, j])
                        {
                            marrObjects[i - mislideDown, j] = marrObjects[i, j];
                            marrObjects[i, j] = null;
                            // The cell changes first, then the world target is found by shifting
                            // the screen position down by mislideDown row heights, and moveDown
                            // animates the holder there.
                            Vector3 screenPos = _cam.WorldToScreenPoint(marrObjects[i - mislideDown, j].transform.position);
                            Vector3 target = new Vector3(screenPos.x, screenPos.y - (mislideDown * mfTileHeight), screenPos.z);
                            target = _cam.ScreenToWorldPoint(target);
                            moveDown mover = marrObjects[i - mislideDown, j].GetComponent<moveDown>();
                            mover._end = new Vector2(target.x, target.y);
                            time = Mathf.Abs(mislideDown) / 14f;
                            mover._time = time;
                            mover.beginMove();
                        }
                    }
                }
            }
            else
            {
                // Upward moves scan from the top row down for the same reason; here i -
                // mislideDown is i + 2.
                for (int i = miRowMax; i >= 0; i--)
                {
                    for (int j = 0; j <= _iTotalColoumn; j++)
                    {
                        if (marrObjects[i, j])
                        {
                            marrObjects[i - mislideDown, j] = marrObjects[i, j];
                            marrObjects[i, j] = null;
                            Vector3 screenPos = _cam.WorldToScreenPoint(marrObjects[i - mislideDown, j].transform.position);
                            Vector3 target = new Vector3(screenPos.x, screenPos.y - (mislideDown * mfTileHeight), screenPos.z);
                            target = _cam.ScreenToWorldPoint(target);
                            moveDown mover = marrObjects[i - mislideDown, j].GetComponent<moveDown>();
                            mover._end = new Vector2(target.x, target.y);
                            time = 1f * Mathf.Abs(mislideDown) / 12f;
                            mover._time = time;
                            mover.beginMove();
                        }
                    }
                }
            }
            miRowMax = miRowMax - mislideDown;
            // In Arcade mode, once the top row falls below _iTotalRow + 6, new obstacles are set
            // to start just above it and are requested after the slide ends.
            if (miRowMax < (_iTotalRow + 6))
            {
                string playmode = PlayerPrefs.GetString("playMode");
                if (playmode == "Arcade")
                {
                    mbGenerateFruit = true;
                    _iRowSift = miRowMax + 1;
                    time = time + 0.05f;
                    StartCoroutine(generateNewFruitPattern(time));
                }
            }
            // The sift flag is released once the slide time has passed.
            StartCoroutine(_animationHandler.setSiftFruitBooleanFalse(time));
        }
        else
        {
            _animationHandler._bSiftFruits = false;
        }
    }
    #endregion

    //Does Hooney is on sting or not
    public bool isHooneyOnString()
    {
        // Scans rows _iTotalRow down to 0 by name, not by tag; rows above _iTotalRow are not
        // checked.
        for (int j = _iTotalRow; j >= 0; j--)
        {
            for (int i = 0; i <= _iTotalColoumn; i++)
            {
                if (marrObjects[j, i])
                {
                    if (marrObjects[j, i].name == "Honey.png")
                        return true;
                }
            }
        }
        return false;
    }

    //returns fruit from random in arcade mode to carry by the bear
    public string getFruitStringOnScreen()
    {
        // One random try over rows 0 to _iTotalRow - 2 and columns 0 to _iTotalColoumn - 1, since
        // the int upper bounds are exclusive. An empty cell, tag "9", coconut or power-up gives
        // null, with no retry.
        int row = UnityEngine.Random.Range(0, _iTotalRow - 1);
        int col = UnityEngine.Random.Range(0, _iTotalColoumn);
        if (marrObjects[row, col])
        {
            if (!(marrObjects[row, col].tag == "9")
            && !(marrObjects[row, col].name == "Cocanut.png")
            && !(marrObjects[row, col].tag == "powerUp"))
            {
                return marrObjects[row, col].name;
            }
        }
        return null;
    }

    //get current score
    public int getScore()
    {
        return miScore;
    }

    //update achievement totals and unlock achievements
    private void checkAchievement()
    {
        // Each lifetime total is added to only while it is below its cap (30, 200 or 2000), so
        // once reached it stops changing. Example: a stored 28 plus 5 this session stores 33, and
        // later sessions leave it there.
        int tempXFour = PlayerPrefs.GetInt("totalXfour");
        if (tempXFour < 30)
        {
            tempXFour = tempXFour + miXFourMultiplyer;
            PlayerPrefs.SetInt("totalXfour", tempXFour);
        }
        int tempXFive = PlayerPrefs.GetInt("totalXFive");
        if (tempXFive < 30)
        {
            tempXFive = tempXFive + miXFiveMultiplyer;
            PlayerPrefs.SetInt("totalXFive", tempXFive);
        }
        int tempHoney = PlayerPrefs.GetInt("totalHoney");
        if (tempHoney < 200)
        {
            tempHoney = tempHoney + miHoney;
            PlayerPrefs.SetInt("totalHoney", tempHoney);
        }
        int tempMango = PlayerPrefs.GetInt("totalMango");
        if (tempMango < 2000)
        {
            tempMango = tempMango + miMango;
            PlayerPrefs.SetInt("totalMango", tempMango);
        }
        int tempOrange = PlayerPrefs.GetInt("totalOrange");
        if (tempOrange < 2000)
        {
            tempOrange = tempOrange + miOrange;
            PlayerPrefs.SetInt("totalOrange", tempOrange);
        }
        int tempGrapes = PlayerPrefs.GetInt("totalGrapes");
        if (tempGrapes < 2000)
        {
            tempGrapes = tempGrapes + miGrapes;
            PlayerPrefs.SetInt("totalGrapes", tempGrapes);
        }
        int tempLeman = PlayerPrefs.GetInt("totalLeman");
        if (tempLeman < 2000)
        {
            tempLeman = tempLeman + miLeman;
            PlayerPrefs.SetInt("totalLeman", tempLeman);
        }
        int tempApple = PlayerPrefs.GetInt("totalApple");
        if (tempApple < 2000)
        {
            tempApple = tempApple + miApple;
            PlayerPrefs.SetInt("totalApple", tempApple);
        }
        int tempWoodApple = PlayerPrefs.GetInt("totalWoodApple");
        if (tempWoodApple < 2000)
        {
            tempWoodApple = tempWoodApple + miWoodapple;
            PlayerPrefs.SetInt("totalWoodApple", tempWoodApple);
        }



        // Score and combo achievements fire once each, guarded by their PlayerPrefs flag, and
        // their ids go to mobjGuiHandler as strings.
        if ((miScore >= 15000) && (PlayerPrefs.GetInt("Got_15000_Score") == 0))
        {
            PlayerPrefs.SetInt("Got_15000_Score", 1);
            mobjGuiHandler.setAchiveMent("1");
        }
        if ((miScore >= 30000) && (PlayerPrefs.GetInt("Got_30000_Score") == 0))
        {
            PlayerPrefs.SetInt("Got_30000_Score", 1);
            mobjGuiHandler.setAchiveMent("2");
        }
        if ((miXFourMultiplyer > 0) && (PlayerPrefs.GetInt("Got_4x_Multiplyer") == 0))
        {
            PlayerPrefs.SetInt("Got_4x_Multiplyer", 1);
            mobjGuiHandler.setAchiveMent("3");
        }
        if ((tempXFour >= 30) && (PlayerPrefs.GetInt("Got_30_4x_Multiplyer") == 0))
        {
            PlayerPrefs.SetInt("Got_30_4x_Multiplyer", 1);
            mobjGuiHandler.setAchiveMent("4");
        }
        if ((miXFiveMultiplyer > 0) && (PlayerPrefs.GetInt("Got_5x_Multiplyer") == 0))
        {
            PlayerPrefs.SetInt("Got_5x_Multiplyer", 1);
            mobjGuiHandler.setAchiveMent("5");
        }
        if ((tempXFive >= 30) && (PlayerPrefs.GetInt("Got_30_5x_Multiplyer") == 0))
        {
            PlayerPrefs.SetInt("Got_30_5x_Multiplyer", 1);
            mobjGuiHandler.setAchiveMent("6");
        }
        // The 5-honey achievement counts this session alone.
        if ((miHoney >= 5) && (PlayerPrefs.GetInt("Honey_5_Got") == 0))
        {
            PlayerPrefs.SetInt("Honey_5_Got", 1);
            mobjGuiHandler.setAchiveMent("7");
        }
        if ((tempHoney >= 200) && (PlayerPrefs.GetInt("total_200_HoneyGot") == 0))
        {
            PlayerPrefs.SetInt("total_200_HoneyGot", 1);
            mobjGuiHandler.setAchiveMent("8");
        }
        if ((tempMango >= 2000) && (PlayerPrefs.GetInt("total_2000_MangoGot") == 0))
        {
            PlayerPrefs.SetInt("total_2000_MangoGot", 1);
            mobjGuiHandler.setAchiveMent("14");
        }
        if ((tempOrange >= 2000) && (PlayerPrefs.GetInt("total_2000_OrangeGot") == 0))
        {
            PlayerPrefs.SetInt("total_2000_OrangeGot", 1);
            mobjGuiHandler.setAchiveMent("9");
        }
        if ((tempLeman >= 2000) && (PlayerPrefs.GetInt("total_2000_LemanGot") == 0))
        {
            PlayerPrefs.SetInt("total_2000_LemanGot", 1);
            mobjGuiHandler.setAchiveMent("10");
        }
        if ((tempApple >= 2000) && (PlayerPrefs.GetInt("total_2000_AppleGot") == 0))
        {
            PlayerPrefs.SetInt("total_2000_AppleGot", 1);
            mobjGuiHandler.setAchiveMent("11");
        }
        if ((tempWoodApple >= 2000) && (PlayerPrefs.GetInt("total_2000_WoodAppleGot") == 0))
        {
            PlayerPrefs.SetInt("total_2000_WoodAppleGot", 1);
            mobjGuiHandler.setAchiveMent("12");
        }
        if ((tempGrapes >= 2000) && (PlayerPrefs.GetInt("total_2000_GrapesGot") == 0))
        {
            PlayerPrefs.SetInt("total_2000_GrapesGot", 1);
            mobjGuiHandler.setAchiveMent("13");
        }

        // The per-session sum leaves out honey. Only the lifetime check adds the stored
        // TotalFritSlash, which then keeps the new total.
        int sum = miGrapes + miTomato + miWoodapple + miLeman + miOrange + miMango + miApple;
        if (sum >= 1000 && PlayerPrefs.GetInt("slah_1000_Fruit") == 0)
        {
            PlayerPrefs.SetInt("slah_1000_Fruit", 1);
            mobjGuiHandler.setAchiveMent("15");
        }
        sum += PlayerPrefs.GetInt("TotalFritSlash");
        PlayerPrefs.SetInt("TotalFritSlash", sum);
        if (sum >= 100000 && PlayerPrefs.GetInt("Total_100000_Slash") == 0)
        {
            PlayerPrefs.SetInt("Total_100000_Slash", 1);
            mobjGuiHandler.setAchiveMent("16");
        }
    }

    //to game over the level and detroy all the fruits
    public void destroy()
    {
        // Achievements are written first, while the session counters still hold this game's
        // values.
        checkAchievement();
        // Clears both grids and the marks for rows 0 to miRowMax, then resets board and queue
        // state for a new game.
        for (int i = 0; i <= miRowMax; i++)
        {
            for (int j = 0; j <= _iTotalColoumn; j++)
            {
                if (marrObjects[i, j])
                {
                    Destroy(marrObjects[i, j]);
                    marrObjects[i, j] = null;
                }
                if (marrObjFall[i, j])
                {
                    Destroy(marrObjFall[i, j]);
                    marrObjFall[i, j] = null;
                }
                if (marrBool[i, j])
                {
                    marrBool[i, j] = false;
                }
            }
        }

        if (mobjballFruit)
        {
            mobjballFruit.GetComponent<SpriteData>().removeSprite();
            Destroy(mobjballFruit);
            mobjballFruit = null;
        }
        // _iRowSift returns to the first visible row, undoing any Arcade changes.
        _iRowSift = _iTotalRow - _irowVisible;
        miScore = 0;
        miRowMax = 0;
        mbGenerateFruit = false;
        _bGenerateObsFruit = false;
        mbSiftFruitCalled = false;
        _arrColorId.Clear();
        _arrFruitId.Clear();
        _arrColNo.Clear();
        _arrRowNo.Clear();
        _arrPowerSelected.Clear();
        _animationHandler.destroy();
        miTomato = 0;
        miMango = 0;
        miHoney = 0;
        miLeman = 0;
        miOrange = 0;
        miWoodapple = 0;
        miGrapes = 0;
        miApple = 0;
        miXFourMultiplyer = 0;
        miXFiveMultiplyer = 0;
    }

    //replace random fruits on the board with power fruits
    #region "GenerateFruitToLanch"

    public void generatePowerFruit()
    {
        // Reads the first-launch flag, then stores 2 so later calls take the normal path.
        int isFirstTime = PlayerPrefs.GetInt("isGameLoadedFirstTime");
        PlayerPrefs.SetInt("isGameLoadedFirstTime", 2);
        int count = _arrPowerSelected.Count;
        // Places random + 1 power fruits, from 1 up to count. Rows are drawn from _iTotalRow to
        // miRowMax - 1, above the screen; when the flag read 1 they start at the first visible row
        // instead.
        int random = UnityEngine.Random.Range(0, count);
        int rowNo = UnityEngine.Random.Range(_iTotalRow, miRowMax);
        int colNo = UnityEngine.Random.Range(0, _iTotalColoumn);
        if (isFirstTime == 1)
        {
            rowNo = UnityEngine.Random.Range(_iTotalRow - _irowVisible, miRowMax);
        }
        // With no power items selected nothing is placed, though the flag has already been stored.
        if (count <= 0)
            return;
        for (int i = 0; i <= random; i++)
        {
            bool bCheck = false;
            // Draws random cells until one holds an ordinary fruit, not tagged "9" or "powerUp",
            // then swaps it for a power fruit at the same spot.
            while (!bCheck)
            {

                if (marrObjects[rowNo, colNo])
                {
                    if ((!(marrObjects[rowNo, colNo].tag == "9")) && (!(marrObjects[rowNo, colNo].tag == "powerUp")))
                    {
                        // Item ids: 1 pumpkin, 2 time, 3 multicolour, 4 slicer, 5 row cutter.
                        int iSelectedPowerItem = UnityEngine.Random.Range(0, count);
                        iSelectedPowerItem = int.Parse(_arrPowerSelected[iSelectedPowerItem]);
                        bCheck = true;
                        Vector3 v = marrObjects[rowNo, colNo].transform.position;
                        Destroy(marrObjects[rowNo, colNo]);
                        marrObjects[rowNo, colNo] = null;
                        GameObject fruitObject = (GameObject)Instantiate(_FruitPrefeb, v, Quaternion.identity);
                        GameObject actualFruit = null;
                        if (iSelectedPowerItem == 1)
                        {
                            actualFruit = Instantiate(_pumpkin) as GameObject;
                            fruitObject.name = "pumpkin.png";
                        }
                        else if (iSelectedPowerItem == 2)
                        {
                            actualFruit = Instantiate(_timePower) as GameObject;
                            fruitObject.name = "timePower.png";
                        }
                        else if (iSelectedPowerItem == 3)
                        {
                            actualFruit = Instantiate(_multicolor) as GameObject;
                            fruitObject.name = "MultiColor.png";
                        }
                        else if (iSelectedPowerItem == 4)
                        {
                            actualFruit = Instantiate(_slicer) as GameObject;
                            fruitObject.name = "slicer.png";
                        }
                        else if (iSelectedPowerItem == 5)
                        {
                            actualFruit = Instantiate(_rowCutter) as GameObject;
                            fruitObject.name = "RowCutter.png";
                        }
                        // Holder and fruit are both tagged "powerUp", which the match fill treats
                        // as wild, and a highlight effect is parented to the fruit.
                        fruitObject.tag = "powerUp";
                        actualFruit.tag = "powerUp";
                        actualFruit.transform.position = fruitObject.transform.position;
                        fruitObject.GetComponent<SpringJoint>().connectedBody = actualFruit.GetComponent<Rigidbody>();
                        actualFruit.name = fruitObject.name;
                        actualFruit.transform.parent = fruitObject.transform;
                        GameObject powerShader = Instantiate(_powerShader, v, Quaternion.identity) as GameObject;
                        powerShader.transform.parent = actualFruit.transform;
                        marrObjects[rowNo, colNo] = fruitObject;

                        break;
                    }
                }
                rowNo = UnityEngine.Random.Range(_iTotalRow, miRowMax);
                colNo = UnityEngine.Random.Range(0, _iTotalColoumn);
                if (isFirstTime == 1)
                {
                    rowNo = UnityEngine.Random.Range(_iTotalRow - _irowVisible, miRowMax);
                }
            }
        }
    }

#endregion




}
