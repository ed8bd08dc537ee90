using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace InfoDiffusion
{
    /// <summary>
    /// SlideCtl.xaml 的交互逻辑：一个文件夹的图片轮播
    /// </summary>
    public partial class SlideCtl : UserControl
    {
        private DispatcherTimer timer;
        private int index = 0;

        /// <summary>
        /// 图片文件夹
        /// </summary>
        public string Path { get; set; }
        public double CtlHeight { get; set; }
        public double CtlWidth { get; set; }

        public SlideCtl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The size is applied on Loaded, so CtlWidth and CtlHeight must be set before the
            // control is shown.
            this.Width = CtlWidth;
            this.Height = CtlHeight;
            List<object> imgs = UtileTool.getImgsFromFolder(Path);
            if (imgs == null || imgs.Count == 0) return;
            foreach (var item in imgs)
            {
                Image img = new Image();
                img.Source = UtileTool.GetImage(item.ToString());
                slideGrid.Children.Add(img);
            }
            //第一张放到最前
            UtileTool.BringToFront(slideGrid.Children[0]);
            // With one image, or a time of zero or less, no timer starts and the picture stays
            // still.
            if (slideGrid.Children.Count > 1 && UtileTool.slidetime > 0)
            {
                timer = new DispatcherTimer();
                timer.Interval = TimeSpan.FromSeconds(UtileTool.slidetime);
                timer.Tick += new EventHandler(Timer_Tick);
                timer.Start();
            }
        }

        //切换到下一张，切换时间每次重新读取
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Wraps around. With 3 images, index goes 1, 2, 0.
            index = (index + 1) % slideGrid.Children.Count;
            UtileTool.BringToFront(slideGrid.Children[index]);
            // A value of zero or less keeps the previous interval rather than stopping the timer.
            if (UtileTool.slidetime > 0)
                timer.Interval = TimeSpan.FromSeconds(UtileTool.slidetime);
        }
    }
}
