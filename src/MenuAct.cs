/// <summary>
/// One opened menu screen; popping it raises MenuPop, which undoes what opening it did.
/// </summary>
public class MenuAct {
	public event System.Action MenuPop;

	public void PopMenu () {
		if (MenuPop != null)
			MenuPop ();
	}
}
