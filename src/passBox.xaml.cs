using System.Windows;
using InfoDiffusion;

namespace 云标Windows信息发布系统
{
    /// <summary>
    /// passBox.xaml 的交互逻辑：进入系统信息前的密码框
    /// </summary>
    public partial class passBox : Window
    {
        public MainWindow ParentWindow;

        public passBox()
        {
            InitializeComponent();
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            // An empty entry gets its own prompt before any comparison.
            if (pwd.Password == "")
            {
                msg.Text = "请输入密码！";
            }
            else if (pwd.Password != UtileTool.PassWord)
            {
                msg.Text = "密码错误，请重新输入！";
                // The field is cleared after a wrong password so the next attempt starts empty.
                pwd.Clear();
            }
            else
            {
                // The password window closes before the settings panel is added.
                this.Close();
                ParentWindow.addIntoBoxPan();
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
