/*
 * Drives the ambient color of a set of materials from zone keys: each material's "_Color" property
 * gets its own mixer, applying a key retargets every mixer to that key's color over blendTime, and
 * MixKeys steps the mixers forward. GetDefaultKey always returns one default value built with the
 * detector.
 */
using UnityEngine;
using Synobex;
using PrisaRia;

public class AmbientKeyDetector : KeyDetector {
	
	public Material[] materialsAmbientColor;

	ColorMixerShader[] mixerAmbiantColor;

	readonly AmbientKeyValue defaultKey = new AmbientKeyValue();

	
	/////////////////////////////////////////////////
	// Use this for initialization
	protected override void MyInit() 
	{
		updateInEditor = true;

		base.MyInit();

		// Mixers are built only here, so materials added to the array after initialization get no
		// mixer.
		mixerAmbiantColor = new ColorMixerShader[materialsAmbientColor.Length];
		for (int i=0; i<mixerAmbiantColor.Length; i++) {
			mixerAmbiantColor[i] = new ColorMixerShader(materialsAmbientColor[i], "_Color");
		}

		useDefaultKeyWhenNoCollider = true;
	}
	
	internal override void ApplyNewKey(ZoneKeyValue newSkyKey, bool useBlend = true) 
	{
		base.ApplyNewKey(newSkyKey, useBlend);
		for (int i=0; i<mixerAmbiantColor.Length; i++) {
			mixerAmbiantColor[i].SetTargetColor(((AmbientKeyValue)newSkyKey).ambientColor, blendTime);
		}
	}

	internal override void MixKeys()
	{
		for (int i=0; i<mixerAmbiantColor.Length; i++) {
			mixerAmbiantColor[i].MyUpdate();
		}
	}
	
	
	internal override ZoneKeyValue GetDefaultKey() 
	{
		return defaultKey;
	}


}
