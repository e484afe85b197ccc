/*
 * Reads the stored "playMode" preference at start. In "Arcade" mode it clears its five prefab
 * references. In any other mode it creates one copy of each prefab and renames each copy, for
 * example "chainHook.png" for the chain hook.
 */
using UnityEngine;

public class PowerUpGeneration : MonoBehaviour {
public GameObject _objChainHook;
public GameObject _objRowCutter;
public GameObject _objMultiColor;
public GameObject _objSlicer;
public GameObject _pumpkin;



	// Use this for initialization
	void Start () {	 
	string mode = PlayerPrefs.GetString("playMode");
	if(mode == "Arcade"){
		 _objChainHook = null;
		 _objRowCutter =null;
    	_objMultiColor = null;
    	_objSlicer  = null;
    	_pumpkin =null;
	}else{
    	 GameObject objChainHook = Instantiate(_objChainHook)as GameObject;
    	 // MoveToScr compares against this exact name to decide whether to call hookDownTheHooney.
    	 objChainHook.name="chainHook.png";
    	 
    	 GameObject objRowCutter = Instantiate(_objRowCutter)as GameObject;
    	 objRowCutter.name="RowCutter.png";
    	 
    	 GameObject objMultiColor = Instantiate(_objMultiColor)as GameObject;
    	 objMultiColor.name="MultiColor.png";
    	 
    	 GameObject objSlicer = Instantiate(_objSlicer)as GameObject;
    	 objSlicer.name="slicer.png";
    	 
    	 GameObject objPumpkin = Instantiate(_pumpkin)as GameObject;
     	 objPumpkin.name="pumpkin.png";   
     	 }
	}
}
