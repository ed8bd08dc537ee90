// Stand-in for the maker's licence library Lierda.WPFHelper, which is not to be had here.
// It always refuses: it tells the user that this copy is not licensed and ends the program.
// Put the maker's licensed library in its place to start the program.
using System;
using System.Windows;

namespace Lierda.WPFHelper
{
    public class LierdaCracker
    {
        /// <summary>
        /// 授权检测：本替身总是拒绝
        /// </summary>
        public void Cracker()
        {
            MessageBox.Show("本软件未授权，程序将退出。", "未授权", MessageBoxButton.OK, MessageBoxImage.Stop);
            Environment.Exit(1);
        }
    }
}
