// Stand-in for the native dialog plug-in's device popup: it prints the title and message, and the
// start answers the open dialog.
using System;

public enum MNDialogResult { YES, NO }

public class MobileNativeDialog
{
	public static MobileNativeDialog open;
	public event Action<MNDialogResult> OnComplete;

	public MobileNativeDialog(string title, string message)
	{
		Console.WriteLine("dialog: " + title + " / " + message);
		open = this;
	}

	// The player's answer
	public void Answer(MNDialogResult result)
	{
		open = null;
		if (OnComplete != null) OnComplete(result);
	}
}
