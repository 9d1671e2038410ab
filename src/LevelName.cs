/// <summary>
/// The levels, each also the name of its scene, in play order; INVALID means none. The demo names
/// Level_1_A to Level_1_D are the four chapters of act 1, and Level_2_C the third of act 2.
/// </summary>
public enum LevelName
{
	INVALID = -1,
	Act1_Chapter1, Act1_Chapter2, Act1_Chapter3, Act1_Chapter4,
	Act2_Chapter0, Act2_Chapter1, Act2_Chapter2,
	Act3_Chapter0, Act3_Chapter1, Act3_Chapter2, Act3_Chapter3, Act3_Chapter4,
	CE3_Animatic,
	Level_1_A = Act1_Chapter1, Level_1_B = Act1_Chapter2, Level_1_C = Act1_Chapter3, Level_1_D = Act1_Chapter4,
	Level_2_C = Act2_Chapter2
}
