/*
 * On Start, applies the character in GameConstants.activeCharacter (1 to 4). Depending on
 * isMaterial, it either swaps one skin material or activates one of four objects.
 */
using UnityEngine;

public class LoadPlayer : MonoBehaviour {
	public Material firstSkin;
	public Material secondSkin;
	public Material thirdSkin;
	public Material fourthSkin;
	public int MaterialLayerNumber;
	public GameObject firstObj;
	public GameObject secondObj;
	public GameObject thirdSObj;
	public GameObject fourthObj;
	public bool isMaterial;
	
	public void loadObject()
	{
		// Case 1 changes nothing, so the objects keep their scene state; values outside 1 to 4
		// only print.
		switch (GameConstants.activeCharacter) {
		case 1:
			break;
		case 2:
			firstObj.SetActive (false);
			secondObj.SetActive (true);
			thirdSObj.SetActive (false);
			fourthObj.SetActive (false);
			break;
		case 3:
			firstObj.SetActive (false);
			secondObj.SetActive (false);
			thirdSObj.SetActive (true);
			fourthObj.SetActive (false);
			break;
		case 4:
			firstObj.SetActive (false);
			secondObj.SetActive (false);
			thirdSObj.SetActive (false);
			fourthObj.SetActive (true);
			break;
		default:
			print ("def obj");
			break;
		}
		
	}
	public void loadMaterial()
	{
		// Renderer.materials returns a copy, so the slot is replaced in this array and the whole
		// array is assigned back. MaterialLayerNumber must be a valid index into it.
		Material[] materials = GetComponent<SkinnedMeshRenderer>().materials;
		switch (GameConstants.activeCharacter) {
		case 1:
			materials [MaterialLayerNumber] = firstSkin;
			GetComponent<SkinnedMeshRenderer>().materials = materials;
			break;
		case 2:
			materials [MaterialLayerNumber] = secondSkin;
			GetComponent<SkinnedMeshRenderer>().materials = materials;
			break;
		case 3:
			materials [MaterialLayerNumber] = thirdSkin;
			GetComponent<SkinnedMeshRenderer>().materials = materials;
			break;
		case 4:
			materials [MaterialLayerNumber] = fourthSkin;
			GetComponent<SkinnedMeshRenderer>().materials = materials;
			break;
		default:
			print ("def mat");
			break;
		}
		
	}

	void Start ()
	{
		Debug.Log ("Start:character: "+GameConstants.activeCharacter);
		if (isMaterial)
			loadMaterial ();
		else
			loadObject ();
	}
}
