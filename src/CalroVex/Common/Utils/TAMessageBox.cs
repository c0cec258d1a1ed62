using System.Windows.Forms;

namespace CalroVex.Utils
{
    public static class TAMessageBox
    {
        /// <summary>
        /// Shows a message box and gives the user's answer; a help button when a help file is named
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string caption, string text, MessageBoxButtons buttons,
                                        MessageBoxIcon icon, string helpFilePath)
        {
            if (string.IsNullOrEmpty(helpFilePath))
                return MessageBox.Show(owner, text, caption, buttons, icon);
            return MessageBox.Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, 0,
                                   helpFilePath);
        }
    }
}
