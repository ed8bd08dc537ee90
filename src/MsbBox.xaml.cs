using System.Windows;
using System.Windows.Controls;

namespace InfoDiffusion
{
    /// <summary>
    /// MsbBox.xaml 的交互逻辑：系统信息与设置
    /// </summary>
    public partial class MsbBox : UserControl
    {
        public MainWindow ParentWindow;

        public MsbBox()
        {
            InitializeComponent();
            // eqinfo is filled by a background check and may still be null here. The device text
            // then stays empty.
            EquipmentInfo info = UtileTool.eqinfo;
            if (info != null)
            {
                eqText.Text = "设备名称：" + info.MachineName + "\nIP地址：" + info.IpAddress + "\nMAC地址：" + info.MacAddress
                    + "\n网络状态：" + (info.NetworkAvailable ? "已连接" : "未连接");
            }
            timeLong.Text = UtileTool.slidetime.ToString();
            pass.Text = UtileTool.PassWord;
            textSlideTime.Text = UtileTool.scrollTime.ToString();
        }

        //保存设置
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // The values are passed as typed. writeIntoXml also updates the matching in-memory
            // settings.
            UtileTool.writeIntoXml("TimeLong", timeLong.Text);
            UtileTool.writeIntoXml("pass", pass.Text);
            UtileTool.writeIntoXml("TextSlideTime", textSlideTime.Text);
            // The panel is removed only after all three settings have been written.
            ParentWindow.RemoveBoxPan();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            ParentWindow.RemoveBoxPan();
        }
    }
}
