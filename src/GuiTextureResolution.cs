/*
 * On enable, scales this object's GUITexture from a 1280 by 800 layout to the current screen size.
 */
using UnityEngine;

public class GuiTextureResolution : MonoBehaviour {
	
	GUITexture mgui_btn;
	float GUIPageWidth = 1280;
	float GUIPageHeight= 800;

	void OnEnable()
	{
		mgui_btn = gameObject.GetComponent<GUITexture>();
		GuiTextureSizer(mgui_btn);
	}

	void GuiTextureSizer(GUITexture GUITextureName)
	{
		// A 128-pixel-wide texture on a 1920-wide screen gets width 1920*128/1280 = 192.
		GUITextureName.pixelInset = new Rect(0,0,(Screen.width)*(GUITextureName.texture.width/GUIPageWidth), (Screen.height)*(GUITextureName.texture.height/GUIPageHeight));
	}
	

}
