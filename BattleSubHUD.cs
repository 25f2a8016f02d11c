/// <summary>
/// A GameSubUI whose creation step adds nothing of its own.
/// </summary>
public class BattleSubHUD : GameSubUI
{
	protected override void OnCreate()
	{
	}
}
