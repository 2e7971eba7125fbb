/*
 * Shows error text to the user in a modal WPF message box.
 */
using System.Windows;

namespace RenraTra
{
    internal class ErrorProc
    {
        /// <summary>
        /// 表示错误信息
        /// 参数:"错误信息"
        /// 返回值:"无"
        /// </summary>
        public static void ErrorMessageShow(string message)
        {
            MessageBox.Show(message);
        }
    }
}
