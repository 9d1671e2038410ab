using UnityEngine;
using Synobex;

/// <summary>
/// A lever that ignores collisions and fires only through ActivateLever, which replays the lever
/// animation. MyUpdate then plays the switch sound 0.35 s later. At 70% of the clip length it fires
/// the trigger event with a null collider, unless the player is in a game-over state.
/// </summary>
public class Trigger_Lever : Trigger {

	public Animation leverAnim;
	public Transform alignAt;
	private float triggerAt;
	private bool isAnimating;
	public bool isFacingRight = true;

	private float soundAt;
	private bool soundPlayed;

	public override void OnInit()
	{
		base.OnInit();
	}

	protected override bool IsEntityValid(Collider2D other)
	{
		return false;
	}

	protected override void TriggerStay2D(Collider2D other)
	{
	}

	protected override void TriggerEnterEvent(Collider2D other)
	{
	}

	internal void ActivateLever() {
		leverAnim.Rewind();
		leverAnim.Play();
		// A 2 s clip, for example, fires 1.4 s after activation.
		triggerAt		= Time.time + (leverAnim.clip.length * 0.7f);
		isAnimating		= true;
		soundPlayed		= false;
		
		soundAt			= Time.time + 0.35f;
	}

	protected override void MyUpdate()
	{
		if (isAnimating) {
			if (!soundPlayed && Time.time > soundAt) {
				AudioBridge.PlayFx (AudioEnvironment.Switch_Lever);
				soundPlayed	= true;
			}
			if (Time.time > triggerAt) {
				isAnimating	= false;

				EntityPlayer player	= GoRegistry.Find(RegisterUniqueTag.PlayerController).GetComponent<EntityPlayer>();
				var playerstate		= player.GetCurrentState();
				if (!(playerstate is AIState_GameOver)) {
					SendTriggerEnterEvent(null);
				}
			}
		}
	}

	public override void DrawLeGuizmo(){
		guizmoName	= "IconTrap.png";
		base.DrawLeGuizmo();
	}
}
