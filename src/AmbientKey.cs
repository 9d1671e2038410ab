/*
 * Supplies a zone key's ambient color, priority and blend time through one cached value object
 * refreshed on every request.
 */
using UnityEngine;
using Synobex;

public class AmbientKey : ZoneKey {

	public Color ambientColor = Color.white;

	AmbientKeyValue keyValue;



	internal override ZoneKeyValue GetKeyValues () 
	{
		if (keyValue == null) {
			keyValue = new AmbientKeyValue(this);
		}
		keyValue.priority = priority;
		keyValue.blendTime = blendTime;

		keyValue.ambientColor = ambientColor;

		return keyValue;
	}
}
