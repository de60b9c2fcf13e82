/*
 * Shows a loading screen that pulses its first three child blocks in turn and, after five seconds,
 * loads the MainMenu scene.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour {

	int blockNum=0;
	void Start () {
	
	animateLoadingBlocks();
	StartCoroutine("animateLoadingBlocks");
	StartCoroutine("replaceScene");
	}
	
	IEnumerator replaceScene()
	{
		yield return new WaitForSeconds(5);
		print("Replace Scene");
		Application.LoadLevel("MainMenu");	
	}
	
	IEnumerator animateLoadingBlocks()
	{
	float time = 1f;
	Transform child = this.transform.GetChild(blockNum);
	
	Hashtable scaleUp = new Hashtable();
	scaleUp.Add("x",1.4);
	scaleUp.Add("y",1.4);
	scaleUp.Add("time",time);
	scaleUp.Add("easetype",iTween.EaseType.easeInOutBack);
	
	iTween.ScaleTo(child.gameObject, scaleUp );
	iTween.ScaleTo(child.gameObject, iTween.Hash("x" , 1f , "y", 1f , "time" , time ,"delay",time/2 , "easetype" , iTween.EaseType.easeInOutBack ));
	
	print("Block Num = " + blockNum );
	if(blockNum==2)
	{
	blockNum=0;
	}
	else
	blockNum++;
	
	iTween.ScaleTo(child.gameObject, iTween.Hash("x" , 1f , "y", 1f , "time" , time ,"delay",time/2 , "easetype" , iTween.EaseType.easeInOutBack ));
	
	// Each pass waits half a second, then starts a fresh pass, so pulses overlap and blockNum
	// cycles 0, 1, 2, 0; the transform needs at least three children.
	yield return new WaitForSeconds(time/2);
	StartCoroutine("animateLoadingBlocks");
	}

}
