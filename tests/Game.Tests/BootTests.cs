/*
 * Loads the splash scene and runs until the main menu is logged as loaded, checks the black fade
 * and the hidden loader parts, then after 0.6 seconds checks the cleared colour and hidden
 * overlay.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void SplashLoadsTheMainMenuFadesAndHidesItself() { World.Run(Splash); }

	static void Splash()
	{
		EngineHost.LoadScene(Scenes.Splash);
		var loader = Object.FindObjectOfType<MenuLoader>();
		var fader = Object.FindObjectOfType<FaderInOut>();

		World.RunUntil(() => World.Logged("Main Menu loaded!"));

		Assert.True(World.Logged("Fading out!"));
		Assert.Equal(Color.black, fader.myMaterial.GetColor("_node_2"));
		Assert.False(loader.gameObject.activeSelf);
		Assert.False(loader.screen.gameObject.activeSelf);
		Assert.False(loader.myCamera.gameObject.activeSelf);
		Assert.False(loader.audioListerner.activeSelf);

		// The fade-in then clears the screen and hides the overlay.
		EngineHost.Run(0.6f);
		Assert.Equal(0f, fader.myMaterial.GetColor("_node_2").a);
		Assert.False(fader.foreground.activeSelf);
	}
}
