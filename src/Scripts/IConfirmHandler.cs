/// <summary>
/// The button pressed in the confirm dialog.
/// </summary>
public enum eConfirmDlgResult
{
	OK,
	CANCEL
}

// Told by UIConfirmDlg which button was pressed.
public interface IConfirmHandler
{
	void DialogResult(eConfirmDlgResult result, int extraData, int levelData);
}

public delegate void NotifyComplete();
