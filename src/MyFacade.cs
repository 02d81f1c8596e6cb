/*
 * Installs a Facade subclass as the PureMVC singleton, with StartupCommand mapped to its name.
 */
using PureMVC.Patterns;

public class MyFacade : Facade {
	public static void Init() {
		m_instance = new MyFacade();
	}

	protected override void InitializeController() {
		base.InitializeController();
		RegisterCommand(StartupCommand.CMD_NAME, typeof(StartupCommand));
	}
}
