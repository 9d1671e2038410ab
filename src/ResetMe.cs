using PrisaRia;

/// <summary>
/// Puts its object back as it was at start (pose, tag, physics, renderers) at each checkpoint
/// reset, through a HelperReset made in OnInit.
/// </summary>
public class ResetMe : ResetMe_CheckPoint
{
	internal HelperReset helperReset;

	public override void OnInit() {
		helperReset = new HelperReset(gameObject);
	}

	public override void MyReset() {
		helperReset.MyReset();
	}

	private void LateUpdate() {
		helperReset.MyLateUpdate();
	}
}
