/// <summary>
/// Direction names passed to UMenu.MenuOb for sliding panels.
/// </summary>
public class U_Dict
{
	public const string Left = "Left";
	public const string Right = "Right";
	public const string Up = "Up";
	public const string Down = "Down";
}
