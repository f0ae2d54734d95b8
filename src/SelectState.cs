/// <summary>
/// What the menu shows: its pages, or a gun's information.
/// </summary>
public enum SelectState
{
	SelectMenu,
	SelectGun
}
