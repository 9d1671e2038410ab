/*
 * A Spawnable that listens to its MagnetAttracted component's snap and release events only while
 * it is spawned. OnInit caches the component, OnSpawn subscribes, and OnDesSpawn unsubscribes and
 * also despawns the magnet attraction.
 */
using UnityEngine;

public class LightBug : Spawnable {

	private MagnetAttracted magnetAttracted;

	internal override void OnInit() {
		magnetAttracted		= GetComponent<MagnetAttracted>();
	}

	internal override void OnPreSpawn() {
	}
	
	internal override void OnSpawn() {
		magnetAttracted.OnSnapToMagnet	+= OnSnappedToMagnet;
		magnetAttracted.OnReleaseFromMagnet	+= OnReleaseFromMagnet;
	}
	
	internal override void OnDesSpawn() {
		magnetAttracted.OnSnapToMagnet	-= OnSnappedToMagnet;
		magnetAttracted.OnReleaseFromMagnet	-= OnReleaseFromMagnet;
		magnetAttracted.Despawn();
	}

	private void OnReleaseFromMagnet(object sender, System.EventArgs e)
	{

	}

	private void OnSnappedToMagnet(object sender, System.EventArgs e)
	{

	}
}
