/// <summary>
/// Life of a screen: its items enter, it takes clicks while Settled, and it exits when another
/// screen is loaded.
/// </summary>
public enum eGUI_ITEMS_MANAGER_STATE
{
	Entering,
	Settled,
	Exiting
}
