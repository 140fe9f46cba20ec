/*
 * Fades the shared Block_Base material toward the current level material's color. Each
 * BlockLevelUp message advances the level and wraps to 0 after the last one; with 3 materials, 2
 * becomes 0.
 */
using UnityEngine;

public class GamePlay_ThemeController : MonoBehaviour {
	public Material Block_Base;
	public Material[] Block_Lv;
	
	int level;
	bool isActiveChange;
	// Use this for initialization
	void Start () {
		isActiveChange = false;
		Block_Base.color = Block_Lv[0].color;
	}
	
	void BlockLevelUp(){
		level = (level+1) % Block_Lv.Length;
		if(level <= (Block_Lv.Length-1)){
			isActiveChange = true;
		}
	}
	
	void FixedUpdate () {
		if(isActiveChange){
			if(Vector4.Distance(Block_Base.color, Block_Lv[level].color) < 0.01f){
				Block_Base.color = Block_Lv[level].color;
				isActiveChange = false;
			}else{
				// Each step covers a deltaTime share of the remaining gap, so the fade slows near
				// the end and the 0.01 snap finishes it.
				Block_Base.color = Vector4.Lerp(Block_Base.color, Block_Lv[level].color, 1*Time.deltaTime);
			}
		}
	}
}
