/*
 * Starts the Windows Forms application on a single-threaded apartment thread and runs Form_Main as
 * its main window.
 */
#region Using directives

using System;
using System.Windows.Forms;

#endregion

namespace PAC_CAN_Power_Meter_Utility_XPe
{
    static class Program
    {
        /***********************************************************************
         ** 
         ** Main Function
         **
         ***********************************************************************/
        #region main function
        /// 應用程式的主要進入點。
		[STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Blocks until Form_Main closes, after its FormClosed handler has closed an active
            // module.
            Application.Run(new Form_Main());
        }
		#endregion
    }
}
