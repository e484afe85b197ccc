using UnityEngine;

public class TextureAnimation : MonoBehaviour {

	private int miFrameCount = 0;			// Animation frame count
	public int _iSetFrameCount;				// How many frames between texture changes
	private int miTexCount = 0;				// Animation texture count
	public int _iNumberofTextures;			// Total number of textures
	public string _sImageName;				// Filename(complete of part of it);
	public string _sPath;					// File path
    private float mfProgressRate;           // progress bar speed;
	private bool mbStartProgess = false;    // Is the progress bar on or off;
    private Vector3 mvMoveTo;               // Progress bar target location;
	private float mfFullMoveScale;          // Movement from start to finish;
    private float mfScale = 0;              // Start Position
	private float mfEndPos;                 // End Position

	void Awake()
	{
        mfFullMoveScale = 0.32f;
        mfEndPos = 0.42f;
        mvMoveTo = new Vector3(mfEndPos, transform.position.y, transform.position.z);
        // Moves about 0.00327 per frame, so the default run from x 0.09 to 0.42 takes about 101
        // frames.
        mfProgressRate = 0.001045f/mfFullMoveScale;
        mfScale = mfFullMoveScale * 0f + 0.09f;
        gameObject.transform.position = new Vector3(mfScale, transform.position.y, transform.position.z);        
        setMoveBarBegin(1);
	}

	// Use this for initialization
	void Start () {
		_sImageName = string.Empty;
		_sPath = "GameScene/popUp/GameOver/BarAnimation/";
		miFrameCount = _iSetFrameCount;
		// Starting at the texture total makes the first change wrap to texture 1.
		miTexCount = _iNumberofTextures;
	}
	
	// Update is called once per frame
	void Update () {
		miFrameCount -- ;

		if(miFrameCount <= 0)
		{
			miTexCount ++;

			// Texture indices cycle from 1 to _iNumberofTextures.
			if(miTexCount > _iNumberofTextures)
				miTexCount = 1;

            GetComponent<GUITexture>().texture = (Texture2D)Resources.Load(_sPath + _sImageName + miTexCount);
			miFrameCount = _iSetFrameCount;
		}
        if (mbStartProgess)
             setCompletion();
	}
    
    /// <summary>
    /// percent is a fraction of the end x: 0.5 targets 0.21. A target left of the current x stops
    /// the bar without moving it back.
    /// </summary>
    public void setMoveBarBegin(float percent)
    {
        mbStartProgess = true;
        mvMoveTo.x = mfEndPos * percent;
    }
    
    void setCompletion()
    {        
        if (mfScale < mvMoveTo.x)
            {
                mfScale += mfProgressRate;
                gameObject.transform.position = new Vector3(mfScale, transform.position.y, transform.position.z); 
            }
            else mbStartProgess = false;
                 
    }	
}
