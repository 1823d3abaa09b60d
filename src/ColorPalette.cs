/*
 * Serves fixed colour data through one lazily created shared instance: six concept palettes of
 * four colours each, plus two single colours exposed through NormalColor and HardColor.
 */
using UnityEngine;

public class ColorPalette{

	public ColorPalette(){}
	static ColorPalette _instance = null;
	/// <summary>
	/// Built on the first read and returned on every later one; the constructor is public, so code
	/// that calls new gets an instance of its own.
	/// </summary>
	public static ColorPalette Instance{
		get{
			if(_instance == null){
				_instance = new ColorPalette();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Lists the same six concepts that the six palette arrays below cover.
	/// </summary>
	public enum ConceptColorType{ 
		Concept_SkyBlue, 
		Concept_LightGreen,
		Concept_Orchid, 
		Concept_Orange, 
		Concept_White, 
		Concept_Crimson
	}
	

	
	/// <summary>
	/// In each palette, index 0 is the named colour at alpha 150, about 59% opaque, and indices 1
	/// to 3 are fully opaque.
	/// </summary>
	UnityEngine.Color32[] _conceptSkyBlue = 
	{new Color32(135, 206, 250, 150), new Color32(115,110,255,255), new Color32(136,174,239,255), new Color32(92,89,178,255)};
	
	UnityEngine.Color32[] _conceptLightGreen = 
	{new Color32(144, 238, 144, 150), new Color32(41,187,80,255), new Color32(163,222,200,255), new Color32(73,186,143,255)};
	
	UnityEngine.Color32[] _conceptOrchid = 
	{new Color32(218, 112, 214, 150), new Color32(115,110,255,255), new Color32(216,177,224,255), new Color32(98,29,148,255)};
	
	UnityEngine.Color32[] _conceptOrange = 
	{new Color32(255, 165, 0, 150),new Color32(255,161,11,255), new Color32(255,255,175,255),new Color32(241,185,98,255)};
	
	/// <summary>
	/// Entries 1 to 3 are the same colours as in the sky-blue palette; only the base colour
	/// differs.
	/// </summary>
	UnityEngine.Color32[] _conceptWhite = 
	{new Color32(255, 255, 240, 150),new Color32(115,110,255,255), new Color32(136,174,239,255),new Color32(92,89,178,255)};
	
	UnityEngine.Color32[] _conceptCrimson = 
	{new Color32(220, 20, 60, 150),new Color32(254,11,191,255), new Color32(255,176,234,255),new Color32(152,64,114,255)};
	
	
	
	UnityEngine.Color32 _normalColor = new Color32(12, 170, 255, 255);
	UnityEngine.Color32 _hardColor   = new Color32(255, 10, 222, 255);
	

	
	/// <summary>
	/// These getters hand out the arrays themselves, so writing into a returned array changes it
	/// for every later reader.
	/// </summary>
	public Color32[] LightSkyBlue{ get{ return _conceptSkyBlue; } }
	public Color32[] LightGreen{ get{ return _conceptLightGreen; } }
	public Color32[] Orchid{ get{ return _conceptOrchid; } }
	public Color32[] Orange{ get{ return _conceptOrange; } }
	public Color32[] FloralWhite{ get{ return _conceptWhite; } }
	public Color32[] Crimson{ get{ return _conceptCrimson; } }
	
	public Color32 NormalColor{ get{ return _normalColor; } }
	public Color32 HardColor{ get{ return _hardColor; } }
	
}
