/*
 * Loads one level layout from the xmlDefinition text assets with a hand-written tokenizer instead
 * of an XML parser. Start finds the FriutManager on this object and parses. It then sets that
 * manager's _bGenerateObsFruit. Each fruit element whose column lies in _iminCol.._imaxCol adds
 * its colour id, fruit id, row and column to the manager's four parallel lists. Outside "Arcade"
 * mode, each BallFruit name is queued in the AnimationHandler. The static xmlLoadComplete is false
 * while parsing and true after.
 */
using System.Collections.Generic;

using System.Linq;
using System.Text;

using UnityEngine;

public class XML_Csharp : MonoBehaviour {

public static bool xmlLoadComplete;
public static int _CurrentLevel;

public int _iminCol;
public int _imaxCol;

 string fileName;
 float mfPosX;
 float mfPosY;
 
 int miCollisionType;
 int miPreLevel = 0;
 
 public AnimationHandler _animationHandler;
 
 /// <summary>
 /// Indexed by level minus one; Parse can pick index 14, so at least 15 assets are needed.
 /// </summary>
 public TextAsset[] xmlDefinition;	
 string readText;
 
 public int _iLevel;
  
 List<string> tagList = new List<string>();
 List<string> attributesList = new List<string>();
 List<string> valueList = new List<string>();

 FriutManager mfruitManager;

void Start()
{ 		
		mfruitManager = gameObject.GetComponent<FriutManager>();
		
		xmlLoadComplete = false;
		 
		 string mode = PlayerPrefs.GetString("playMode");
		 if(mode != "Arcade"){
		 int world = PlayerPrefs.GetInt("world");
		 // World n maps to level 5(n-1)+1, so world 3 gives 11. Parse then picks its own level.
		 _iLevel = ((5*(world-1))+1);
		 }
		 
		miPreLevel =0;
		PlayerPrefs.SetInt("isGameLoadedFirstTime", 1);
		
		 Parse(_iLevel);
  		
  		mfruitManager._bGenerateObsFruit = true;
}

/// <summary>
/// Sets _iLevel and reruns all of Start, which resets the flags and parses again.
/// </summary>
public void Init()
{
	_iLevel = 13;
	Start();
}

public void Parse(int iLevel)
{
		// Random.Range with ints excludes the top value, so the level is 1 to 15 and the argument
		// is ignored. "Level" and _iLevel are 1-based, while _CurrentLevel and the array index are
		// 0-based.
		iLevel = Random.Range(1,16);
		PlayerPrefs.SetInt("Level",iLevel);
		miPreLevel =_iLevel;
		_iLevel = iLevel;
		iLevel-=1;
		xmlLoadComplete = false;
		_CurrentLevel = iLevel;
        readText = xmlDefinition[iLevel].text;
		string tag = null;
        string attribute = null;
        string value = null;
		 
		 readText.Trim();
        // Collapses spaces and strips those around '<' and '='. After the split, each token is
        // then a bare tag, attribute name or quoted value. '"/' gets a space so a self-closing '/'
        // becomes its own token.
        while (readText.Contains("  "))
		readText = readText.Replace("  ", " ");

        readText = readText.Replace("< ", "<");
        readText = readText.Replace("\"/", "\" /");
        readText = readText.Replace("< ", "<");
        readText = readText.Replace(" = ", "=");
        readText = readText.Replace("= ", "=");
        readText = readText.Replace(" =", "=");	
        readText = readText.Replace("\t", string.Empty);

    

        string[] allTags = readText.Split(new char[] { ' ', '=', '>', '\n' }); //Splitting & Process of Splitting using the above said Characters

        foreach (string readTag in allTags)
        {
            if ((readTag != string.Empty) && (readTag != null))
            {
                // An opening tag such as "<fruit" pushes its name and starts a fresh set of
                // values.
                if ((readTag.IndexOf("<") != -1) && (readTag.IndexOf("/") == -1)) //Checking for Proper Characters
                {
                    tag = readTag.Replace("<", string.Empty);
                    tag = tag.Replace(" ", string.Empty);

                    tagList.Add(tag);   //Add inside the List
                    valueList.Clear();

                    attributesList.Clear();
                }

                // A closing tag such as "</fruits" pops the innermost open element.
                if ((readTag.IndexOf("<") != -1) && (readTag.IndexOf("/") != -1))
                {
                    tag = readTag.Replace("</", string.Empty);
                    tagList.RemoveAt(tagList.Count - 1);
                }

                else if ((readTag.IndexOf("<") == -1) && (readTag.IndexOf("\"") == -1) && (readTag.IndexOf("/") == -1))
                {
                    attribute = readTag;
                    attributesList.Add(attribute);
                }

                else if (readTag.IndexOf("/") != -1)
                {
                    value = readTag.Replace("/", string.Empty);
                    value = value.Replace("\"", string.Empty);
                    valueList.Add(value);
					 // tag still holds the last opened name. Values are taken by position, so a
					 // fruit's attributes must appear as colour, fruit id, row, column.
					 if (tag == "fruit")
					{
						string colorId = valueList[0];
						string fruitId = valueList[1];
						string rowNo = valueList[2];
						string colNo = valueList[3];
					
						// int.Parse throws a FormatException if the column text is not an integer.
						int column = int.Parse(colNo);
						
						// Both bounds are inclusive; with 1 and 8, columns 0 and 9 are skipped.
						if(column>=_iminCol && column<=_imaxCol){
						
						mfruitManager.
						_arrColorId.Add(colorId);
						mfruitManager.
						_arrFruitId.Add(fruitId);
						mfruitManager._arrRowNo.Add(rowNo);
						mfruitManager._arrColNo.Add(colNo);
						}
					}
					else if (tag == "BallFruit")
                    {
						string mode = PlayerPrefs.GetString("playMode");
						 if(mode != "Arcade"){
                 		 string fruitName = valueList[0];
						 _animationHandler._array.Add(fruitName);
						 }
                    }
                 
                                      
                   
                    valueList.Clear();
                    attributesList.Clear();
                    // Pops the element that was just closed, pairing with its push on the opening
                    // tag.
                    tagList.RemoveAt(tagList.Count - 1);
					
                }
				else if (readTag.IndexOf("\"") != -1)
                {
					value = readTag.Replace("\"", string.Empty);
					
                     valueList.Add(value);
                }
            }
        }
	 	
		xmlLoadComplete=true;
 	}
}
