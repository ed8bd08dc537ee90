/*
 * Shows a scrolling subtitle bar over the page's grid. On load, any earlier bar canvas named
 * "fathercanvas" is removed, and a new one is built from UtileTool's subtitle text and speed. A
 * label is placed just off the right edge of the screen, and a storyboard moves its Canvas.Left
 * leftwards, repeating forever. The layer, duration, distance and animation objects are static
 * fields, so every instance of this page shares them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace InfoDiffusion
{
    /// <summary>
    /// SlideTextPage.xaml 的交互逻辑
    /// </summary>
    public partial class SlideTextPage : System.Windows.Controls.Page
    {
        /// <summary>
        /// 字幕最高层
        /// </summary>
        private static int zindx = 10;    //字幕最高层
        /// <summary>
        /// 字幕循环秒数
        /// </summary>
        private static int second = 100;      //字幕循环秒数
        /// <summary>
        /// 字幕距离
        /// </summary>
        private static double distance = 100; //字幕距离
        /// <summary>
        /// 控制全局只创建一次
        /// </summary>
        private static int num=0;                  //控制全局只创建一次
        /// <summary>
        /// The timer is never assigned or used in this class; the other three static fields are
        /// replaced on each CreateFontAnimation call.
        /// </summary>
        private static System.Windows.Threading.DispatcherTimer timer;
        private static System.Windows.Media.Animation.Storyboard myStoryboard;
        private static System.Windows.Media.Animation.DoubleAnimation doubleanimation;
        private static System.Windows.Duration duration;
        public SlideTextPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 页面加载过程添加字幕背景
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            setBox();
        }

        /// <summary>
        /// 设置字幕
        /// </summary>
        private void setBox()
        {
            // Removal is tried only when the grid has more than two children, and only the first
            // canvas named "fathercanvas" is removed.
            if (mygrid.Children.Count > 2)
            {
                foreach (FrameworkElement e in mygrid.Children)
                {
                    if (e is Canvas)
                    {
                        Canvas c = e as Canvas;
                        if (!string.IsNullOrEmpty(c.Name) && c.Name == "fathercanvas")
                        {
                            mygrid.Children.Remove(c);
                            // Leaving the loop right after Remove is required, because changing
                            // the Children collection during foreach makes the next step of the
                            // enumeration throw.
                            break;
                        }
                    }
                }
            }
            // A new bar is built only while num is 0; nothing in this class changes num.
            if (num == 0)
                CreateFontAnimation(UtileTool.scrollContent);
        }

        /// <summary>
        /// 滚动字幕
        /// </summary>
        /// <param name="text"></param>
        public void CreateFontAnimation(string text)
        {
            // scrollSpeed is used as the duration of one pass in seconds, so a larger value
            // scrolls more slowly; with 120, each pass takes 120 s. Zero or a negative value keeps
            // the last value of second.
            if (UtileTool.scrollSpeed > 0)  //实时更新字幕速度
            {
                second = UtileTool.scrollSpeed;
            }
            duration = new Duration(TimeSpan.FromSeconds(second));
            // The duration is updated even for empty text, but empty text adds no canvas or
            // animation.
            if (text == "") return;
            Canvas parentCanvas = new Canvas();
            parentCanvas.Height = 50;
            parentCanvas.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            parentCanvas.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            parentCanvas.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
            parentCanvas.SetValue(Panel.ZIndexProperty, 4);
            parentCanvas.Opacity = 0.75;
            parentCanvas.Name = "fathercanvas";
            mygrid.Children.Add(parentCanvas);
            double width = 0;
            Label txt = new Label();
            txt.Style = this.FindResource("Lab_Num") as Style;
            txt.Name = "content";
            txt.Content = text;
            width = GetTextDisplayWidthHelper.GetTextDisplayWidth(txt);

            // The storyboard finds its target by name, and RegisterName throws if "content" is
            // already registered in this name scope, so any earlier registration is removed first.
            if (this.FindName(txt.Name) != null)
            {
                this.UnregisterName(txt.Name);
            }
            this.RegisterName(txt.Name, txt);    //动态创建必须先注册动态创建的控件
            parentCanvas.Children.Add(txt);
            // The canvas is two label widths wider than the screen and shifted left by one width,
            // so it reaches off both edges. For a 1920-wide screen and a 300-wide label, the
            // canvas is 2520 wide with a margin of -300. The label's Left of 2220 puts its left
            // edge at screen x 1920, just out of view.
            parentCanvas.Width = SystemParameters.PrimaryScreenWidth + 2 * width;
            parentCanvas.Margin = new Thickness(-width, 0, 0, 0);
            Canvas.SetLeft(txt, parentCanvas.Width - width);
            Canvas.SetTop(txt, (parentCanvas.ActualHeight - txt.ActualHeight) / 2);
            myStoryboard = new Storyboard();
            doubleanimation = new DoubleAnimation();
            doubleanimation.From = Canvas.GetLeft(txt);
            // The animation ends at Left -100 in canvas coordinates. With the canvas shifted left
            // by the label width, the label's right edge then sits 100 px past the left edge of
            // the screen.
            doubleanimation.To = -distance;
            doubleanimation.Duration = duration;
            doubleanimation.RepeatBehavior = RepeatBehavior.Forever;
            myStoryboard.Children.Add(doubleanimation);
            Storyboard.SetTargetName(doubleanimation, txt.Name);
            Storyboard.SetTargetProperty(doubleanimation, new PropertyPath(Canvas.LeftProperty));
            // Passing the label as the containing object is what lets the name set by
            // SetTargetName be resolved.
            myStoryboard.Begin(txt);
        }
    }
}
