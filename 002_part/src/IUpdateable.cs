/// <summary>
/// Something a stack runs: entered, executed every fixed step, exited, and updated every frame.
/// </summary>
public interface IUpdateable
{
	void Enter();
	void Execute(int aStep);
	void Exit();
	void OnUpdate();
}
