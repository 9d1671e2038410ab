/// <summary>
/// What a trigger may ask of the player: a change to the state with that id.
/// </summary>
public interface IEntityPlayer
{
	void ChangeState(int state);
}
