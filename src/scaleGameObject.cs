/*
 * Stretches the object horizontally at start to suit the screen aspect ratio. ChangeBG switches
 * the scene theme. It sets the background plane's texture from _bgTex2D[rand], then branches on
 * that texture's name, "1" to "4". Each branch assigns the GuiHandler background clip with the
 * same index and plays it when the "sound" preference is 0. It then switches the effect children
 * on or off and gives the three borders matching textures.
 */
using UnityEngine;

public class scaleGameObject : MonoBehaviour {
	
float mfWidth;

public Texture2D[] _bgTex2D;
public Texture2D[] _leftFrame2D;
public Texture2D[] _rightFrame2D;
public Texture2D[] _topFrame2D;

public GuiHandler mGuiHandler;

	void Start () {
	 
	 mfWidth = (((float)Screen.width / (float)Screen.height)/(1.3363f)); 
	 // Only x is scaled. On 16:9 (1.778/1.3363 ≈ 1.33) the object widens by about a third, while
	 // height and depth stay as authored.
	 transform.localScale =(new Vector3(transform.localScale.x * mfWidth,transform.localScale.y,transform.localScale.z));
	}
	
	/// <summary>
	/// rand must be a valid _bgTex2D index. Every named child must exist, because a missing one
	/// makes FindChild return null and the call throw.
	/// </summary>
	public void ChangeBG(int rand){
	transform.FindChild("Plane2dBack").transform.GetComponent<Renderer>().material.mainTexture = _bgTex2D[rand];
	// The branch follows the texture's name, not rand, so _bgTex2D may be in any order. A texture
	// named other than "1" to "4" changes only the background.
	string tName = transform.FindChild("Plane2dBack").transform.GetComponent<Renderer>().material.mainTexture.name;
	if(tName == "1"){
	 // The clip index equals the theme number, so _audio needs at least five entries.
	 mGuiHandler._objBackGroundSound.transform.GetComponent<AudioSource>().clip = mGuiHandler._audio[1];
	  // A "sound" preference of 0 plays the clip; any other value only assigns it without playing.
	  if(PlayerPrefs.GetInt("sound") == 0){
	 mGuiHandler._objBackGroundSound.transform.GetComponent<AudioSource>().Play();
	 }
	transform.FindChild("leafFall").gameObject.SetActive(false);
	transform.FindChild("storm").gameObject.SetActive(false);
	transform.FindChild("SnowIce").gameObject.SetActive(false);
	// Theme 1 shows the waterfall, butterflies and bees, hides leaves, storm and snow, and uses
	// frame set 0.
	transform.FindChild("WaterFall").gameObject.SetActive(true);
	transform.FindChild("LeafLeft").gameObject.SetActive(false);
	transform.FindChild("LeafRight").gameObject.SetActive(false);
	transform.FindChild("ButterFly").gameObject.SetActive(true);
	transform.FindChild("beesLeft").gameObject.SetActive(true);
	transform.FindChild("beesRight").gameObject.SetActive(true);
	transform.FindChild("leftBoarder").transform.GetComponent<Renderer>().material.mainTexture = _leftFrame2D[0];
	transform.FindChild("rightBoarder").transform.GetComponent<Renderer>().material.mainTexture = _rightFrame2D[0];
	transform.FindChild("topBoarder").transform.GetComponent<Renderer>().material.mainTexture = _topFrame2D[0];
	}else if(tName == "2"){
	 mGuiHandler._objBackGroundSound.transform.GetComponent<AudioSource>().clip = mGuiHandler._audio[2];
	  if(PlayerPrefs.GetInt("sound") == 0){
	 mGuiHandler._objBackGroundSound.transform.GetComponent<AudioSource>().Play();
	 }
	// Theme 2 shows falling and side leaves, butterflies and bees, hides storm, waterfall and
	// snow, and shares frame set 0 with theme 1.
	transform.FindChild("leafFall").gameObject.SetActive(true);
	transform.FindChild("LeafLeft").gameObject.SetActive(true);
	transform.FindChild("LeafRight").gameObject.SetActive(true);
	transform.FindChild("storm").gameObject.SetActive(false);
	transform.FindChild("WaterFall").gameObject.SetActive(false);
	transform.FindChild("SnowIce").gameObject.SetActive(false);
	transform.FindChild("ButterFly").gameObject.SetActive(true);
	transform.FindChild("beesLeft").gameObject.SetActive(true);
	transform.FindChild("beesRight").gameObject.SetActive(true);
	transform.FindChild("leftBoarder").transform.GetComponent<Renderer>().material.mainTexture = _leftFrame2D[0];
	transform.FindChild("rightBoarder").transform.GetComponent<Renderer>().material.mainTexture = _rightFrame2D[0];
	transform.FindChild("topBoarder").transform.GetComponent<Renderer>().material.mainTexture = _topFrame2D[0];
	}else if(tName == "3"){
	 mGuiHandler._objBackGroundSound.transform.GetComponent<AudioSource>().clip = mGuiHandler._audio[3];
	  if(PlayerPrefs.GetInt("sound") == 0){
	 mGuiHandler._objBackGroundSound.transform.GetComponent<AudioSource>().Play();
	 }
	transform.FindChild("leafFall").gameObject.SetActive(false);
	// Theme 3 shows only snow among the effects and uses frame set 1.
	transform.FindChild("SnowIce").gameObject.SetActive(true);
	transform.FindChild("storm").gameObject.SetActive(false);
	transform.FindChild("WaterFall").gameObject.SetActive(false);
	transform.FindChild("LeafLeft").gameObject.SetActive(false);
	transform.FindChild("LeafRight").gameObject.SetActive(false);
	transform.FindChild("ButterFly").gameObject.SetActive(false);
	transform.FindChild("beesLeft").gameObject.SetActive(false);
	transform.FindChild("beesRight").gameObject.SetActive(false);
	// Frame set 1, so each frame array needs at least two entries here.
	transform.FindChild("leftBoarder").transform.GetComponent<Renderer>().material.mainTexture = _leftFrame2D[1];
	transform.FindChild("rightBoarder").transform.GetComponent<Renderer>().material.mainTexture = _rightFrame2D[1];
	transform.FindChild("topBoarder").transform.GetComponent<Renderer>().material.mainTexture = _topFrame2D[1];
	}else if(tName == "4"){
	 mGuiHandler._objBackGroundSound.transform.GetComponent<AudioSource>().clip = mGuiHandler._audio[4];
	 if(PlayerPrefs.GetInt("sound") == 0){
	 mGuiHandler._objBackGroundSound.transform.GetComponent<AudioSource>().Play();
	 }
	// Theme 4 hides every effect it lists and uses frame set 2. It never sets storm, which keeps
	// whatever state it already had.
	transform.FindChild("leafFall").gameObject.SetActive(false);
	transform.FindChild("SnowIce").gameObject.SetActive(false);
	transform.FindChild("WaterFall").gameObject.SetActive(false);
	transform.FindChild("LeafLeft").gameObject.SetActive(false);
	transform.FindChild("LeafRight").gameObject.SetActive(false);
	transform.FindChild("ButterFly").gameObject.SetActive(false);
	transform.FindChild("beesLeft").gameObject.SetActive(false);
	transform.FindChild("beesRight").gameObject.SetActive(false);
	// Index 2 requires each frame array to hold at least three textures.
	transform.FindChild("leftBoarder").transform.GetComponent<Renderer>().material.mainTexture = _leftFrame2D[2];
	transform.FindChild("rightBoarder").transform.GetComponent<Renderer>().material.mainTexture = _rightFrame2D[2];
	transform.FindChild("topBoarder").transform.GetComponent<Renderer>().material.mainTexture = _topFrame2D[2];
	}
	}
}
