/*
 * Electrocution game over. The body is pinned to the electrified collider when one is passed,
 * shaken every physics step, and its material color is blended toward a pale electric tint, which
 * is put back to white on exit.
 */
namespace Synobex
{
  using PrisaRia;
  using UnityEngine;

  internal class AIState_Electrocuted : AIState_GameOver
  {
    private ColorMixerShader mixerAmbiantColor;
    private readonly Color colorElectricity = new Color(0.91f, 0.87f, 0.7f);

    internal AIState_Electrocuted(EntityPlayer player) : base(player, AIStateType_Player.GameOver_Electricity)
    {
      // The mixer is built once per state instance on the player's body material and is reused on
      // every entry.
      this.mixerAmbiantColor = new ColorMixerShader(player.bodyMaterial, "_Color");
    }

    protected override void OnEnter()
    {
      base.OnEnter();

      // Any other kind of PassedObj, or null, leaves the body unpinned.
      if (PassedObj is Collider2D)
      {
        Collider2D electricityPart = (Collider2D)PassedObj;
        player.bodyParts.Pin(electricityPart);
      }

      RemovePhysics();

      player.bodyParts.PrimeShake(BodyPartType.Body);
      this.audioObj2 = AudioBridge.PlayFx(AudioRobot.GameOver_RobotElectricity_01);

      // The mixer is first seeded with the material's present color so the blend starts from it,
      // and is then aimed at the tint.
      mixerAmbiantColor.SetTargetColor(player.bodyMaterial.GetColor("_Color"), 0f);
      mixerAmbiantColor.SetTargetColor(colorElectricity, 0.1f);
    }

    protected override void OnExit()
    {
      base.OnExit();
      // MyUpdate is called here at once, because this state's Update, which normally drives the
      // mixer, no longer runs once the state is left.
      this.mixerAmbiantColor.SetTargetColor(Color.white, 0f);
      this.mixerAmbiantColor.MyUpdate();
    }

    internal override void FixedUpdate()
    {
      base.FixedUpdate();
      // Pin tracking only applies when entry received a collider; shaking runs either way.
      if (PassedObj is Collider2D)
        player.bodyParts.UpdatePinPosition();
      player.bodyParts.Shake();
    }

    internal override void Update()
    {
      this.mixerAmbiantColor.MyUpdate();
      base.Update();
    }
  }
}
