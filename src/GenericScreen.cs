using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the menu screens; holds the scene's OK dialog, whose OK button hides it again.
/// </summary>
public class GenericScreen : MonoBehaviour
{
	public Transform okDialog;
	public Text okDialogTitle;
	public Text okDialogMessage;

	public void ShowOKDialog(string title, string message)
	{
		okDialogTitle.text = title;
		okDialogMessage.text = message;
		okDialog.gameObject.SetActive(true);
	} //end of ShowOKDialog()
} //end of GenericScreen
