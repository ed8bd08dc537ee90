/*
 * Runs the startup sequence in a fixed order: an authorization step from a helper library, screen
 * orientation detection, config file creation and config loading. MainWindow is set as the startup
 * page only after these.
 */
using System;
using System.Windows;

namespace InfoDiffusion
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {

        private void Application_StartUp(object sender, StartupEventArgs e)
        {
            //判断是否已授权
            Lierda.WPFHelper.LierdaCracker lierdaCracker = new Lierda.WPFHelper.LierdaCracker();
            lierdaCracker.Cracker();

            UtileTool.checkVHPage();//检测屏幕横竖
            UtileTool.CreateXmlFile();   //创建xml文件
            UtileTool.GetXmlMsg();      //获取到时间
            Application.Current.StartupUri = new Uri("MainWindow.xaml", UriKind.RelativeOrAbsolute);
        }
    }
}
