// An example for callers of the dialog library: shows the save dialog that FileDialogFactory
// makes for this platform and prints the result and the chosen file. README.md, "Using the
// dialogs from another program", builds and runs it.
using System;
using System.Windows.Forms;

using SybeVo.Windows.Forms;

class SaveAs
{
	[STAThread]
	static void Main()
	{
		SybeVo.Windows.Forms.SaveFileDialog dialog = FileDialogFactory.MakeSaveFileDialog();
		dialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
		DialogResult result = dialog.ShowDialog();
		Console.WriteLine(result + " " + dialog.FileName);
		dialog.Dispose();
	}
}
