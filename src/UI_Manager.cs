using UnityEngine;

/// <summary>
/// The game's screens over play: the credit roll, the black background and the end cards. The
/// first one made is the instance.
/// </summary>
public class UI_Manager : MonoBehaviour
{
	public CreditRollPlayer creditRollPlayer;
	public GameObject blackBackground;
	public GameObject theEnd;
	public GameObject toBeContinued;

	internal static UI_Manager Instance;

	void Awake() {
		if (Instance == null) {
			Instance = this;
		}
	}
}
