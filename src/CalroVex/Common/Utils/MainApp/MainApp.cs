using System.Windows.Forms;

namespace CalroVex.Utils.MainApp
{
    public static class MainApp
    {
        /// <summary>
        /// The program's context, whose MainForm owns the dialogs; set by the program
        /// </summary>
        public static ApplicationContext App { get; set; }
    }
}
