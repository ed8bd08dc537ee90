/*
 * Runs the start-up flow and the scrolling ticker shown over whichever index page is loaded. On
 * load, a background thread shows a status prompt, calls eq.checkApp, shows its outmsg for two
 * seconds and then aborts itself. The abort handler hides the prompt and puts a horizontal or
 * vertical index page into the frame, chosen by UtileTool.PageType. That page calls playScrollText
 * once its slides are placed, which builds the ticker and starts a static DispatcherTimer whose
 * ticks rebuild or remove it. Double-clicking the frame opens the passBox dialog unless an MsbBox
 * is already in the grid.
 */
namespace InfoDiffusion
{
    using System;
    using System.Collections.Generic;
    using System.Management;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using InfoDiffusion.HPage;
    using InfoDiffusion.VPage;
    using NETCONLib;

    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        private Thread checkThread = null;
        private HIndexPage hp;
        private VIndexPage vp;
        private static int zindx = 10;
        /// <summary>
        /// Default ticker duration in seconds, replaced by UtileTool.scrollSpeed when that is
        /// positive; being static, the last value carries over to later builds.
        /// </summary>
        private static int second = 60;
        private static double distance = 100; //Distance between the canvas's left edge and the child label's left edge
        /// <summary>
        /// Flips between 0 and 1 on every tick, and the ticker is rebuilt only while it is 0.
        /// </summary>
        private static int num = 0;
        //控制右下角定时器
        private static System.Windows.Threading.DispatcherTimer timer;
        private static Storyboard myStoryboard;
        private static DoubleAnimation doubleanimation;
        private static System.Windows.Duration duration;
        //设备检测
        private equipmentCheck eq = new equipmentCheck();
        //系统信息
        private MsbBox mb;


        public MainWindow()
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.ResizeMode = ResizeMode.NoResize;
            this.WindowStyle = WindowStyle.None;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            UtileTool.setScreen(this);

            //初始化 加载应用程序启动画面
            //打开线程
            checkThread = new Thread(new ThreadStart(checkStatus));
            checkThread.IsBackground = true;
            checkThread.Start();

            // The timer is static, so it is created once and then reused; its interval is
            // UtileTool.scrollTime taken as seconds.
            if (timer == null)
                timer = new System.Windows.Threading.DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(UtileTool.scrollTime);//设置定时器时间间隔
            timer.Tick += new EventHandler(Timer_Tick);
        }

        //检测信息
        private void checkStatus()
        {
            try
            {
                //设置提示内容
                this.Dispatcher.Invoke(new Action(() =>
                {
                    msgbox.Visibility = System.Windows.Visibility.Visible;
                    checkMsg.Text = "正在检测设备状态，请稍后...";
                }));

                // Runs on this background thread and blocks it until done, so the prompt set above
                // stays on screen while the UI thread is free.
                eq.checkApp();
                //提示内容
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    checkMsg.Text = eq.outmsg;
                }));

                //休眠2秒钟，观察结果
                Thread.Sleep(2000);
                // Aborting this thread is the only way on to a page: the ThreadAbortException
                // handler below hides the prompt and loads the page. Any other exception is
                // swallowed by the last catch, which leaves the prompt up and loads no page.
                if (checkThread != null)
                {
                    checkThread.Abort();
                }
            }
            catch (ThreadAbortException)
            {
                //隐藏提示框
                this.Dispatcher.Invoke(new Action(() =>
                {
                    msgbox.Visibility = System.Windows.Visibility.Collapsed;
                    //指定启动页面
                    if (UtileTool.PageType == 0)
                        page_HIndexPage_Load();
                    else
                        page_VIndexPage_Load();
                }));
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// ParentWindow is set before the page goes into the frame, so it is in place before the
        /// page's Loaded handler starts the slide thread that later calls playScrollText.
        /// </summary>
        public void page_VIndexPage_Load()
        {
            vp= new VIndexPage();
            vp.ParentWindow = this;
            frmMain.Content = vp;
        }
        /// <summary>
        /// Same order as the vertical page: ParentWindow is assigned first, because the page's
        /// loading thread calls back into this window.
        /// </summary>
        public void page_HIndexPage_Load()
        {
            hp = new HIndexPage();
            hp.ParentWindow = this;
            frmMain.Content = hp;
        }
        // 信息滚动 服务器获取信息 游客模式信息为空 不用滚动
        //时间控制信息滚动频次
        public void playScrollText()
        {
            if (UtileTool.scrollContent != "")
            {
                // Builds the first ticker at once, since num starts at 0; the timer takes over
                // from there.
                setBox();
                timer.Start();
            }
        }

        /// <summary>
        /// Removes the current ticker canvas, which it finds by the name fathercanvas given in
        /// CreateFontAnimation, then builds a new one only when num is 0. The search runs only when
        /// the grid holds more than two children.
        /// </summary>
        private void setBox()
        {
            if (mygrid.Children.Count > 2)
            {
                foreach (var item in mygrid.Children)
                {
                    if (item is Canvas)
                    {
                        Canvas t = item as Canvas;
                        if (!string.IsNullOrEmpty(t.Name))
                        {
                            if (t.Name == "fathercanvas")
                            {
                                mygrid.Children.Remove(t);
                                // Stops right away, because removing from Children and then
                                // continuing the foreach would make the enumerator throw
                                // InvalidOperationException.
                                break;
                            }
                        }
                    }
                }
            }
            if(num==0)
                CreateFontAnimation(UtileTool.scrollContent);
        }

        //wpf 定时器 事件开始滚动 预留回调
        private void Timer_Tick(object sender, EventArgs e)
        {
            // With a scrollTime of 30, the ticker appears at 0 s; the tick at 30 s rebuilds it
            // (num goes from 0 to 1), at 60 s removes it (1 to 0), at 90 s rebuilds it, and so on.
            // After the first minute it is shown and hidden for 30 s each. Stopping during the
            // rebuild makes each interval count from the end of the tick.
            timer.Stop();
            setBox();
            if (num == 0)
            {
                num = 1;
            }
            else
            {
                num = 0;
            }
            timer.Start();

        }

        public void CreateFontAnimation(string text)
        {
            if (UtileTool.scrollSpeed > 0)
            {
                second = UtileTool.scrollSpeed;
            }
            duration = new Duration(TimeSpan.FromSeconds(second));
            if (text == "") return;
            Canvas mycanvas = new Canvas();
            mycanvas.Height = 50;
            mycanvas.HorizontalAlignment = HorizontalAlignment.Left;
            mycanvas.VerticalAlignment = VerticalAlignment.Top;
            mycanvas.Background = new SolidColorBrush(System.Windows.Media.Colors.Black);
            mycanvas.SetValue(Panel.ZIndexProperty, 4);
            mycanvas.Opacity = 0.75;
            mycanvas.Name = "fathercanvas";
            mygrid.Children.Add(mycanvas);

            double width = 0;
            Label text1 = new Label();
            text1.Style = FindResource("Lab_Num") as System.Windows.Style;
            text1.Name = "content";
            text1.Content = text;
            // The measured width of the rendered text sets both the canvas size and the start and
            // end positions below.
            width = GetTextDisplayWidthHelper.GetTextDisplayWidth(text1);


            // RegisterName throws ArgumentException for a name already in the window's scope, so
            // the previous ticker's label is unregistered first; the storyboard finds its target
            // through this name.
            if (this.FindName(text1.Name) != null)
            {
                this.UnregisterName(text1.Name);
            }
            this.RegisterName(text1.Name, text1);

            mycanvas.Children.Add(text1);
            // Take a 1920-wide grid and 400-wide text: the canvas is 2720 wide with a -400 margin,
            // so in grid terms it spans -400 to 2320. The label starts at 2320 in canvas terms,
            // which is just past the grid's right edge.
            mycanvas.Width = mygrid.ActualWidth + 2 * width;
            mycanvas.Margin = new Thickness(-width, 0, 0, 0);

            Canvas.SetLeft(text1, mycanvas.Width - width);

            myStoryboard = new Storyboard();
            doubleanimation = new DoubleAnimation();
            // The label moves from that start to -distance in canvas terms, which is -500 in the
            // grid with the numbers above, so the text ends fully off the left edge; each run
            // lasts the set number of seconds and repeats forever.
            doubleanimation.From = Canvas.GetLeft(text1);
            doubleanimation.To = -distance;
            doubleanimation.Duration = duration;
            
            doubleanimation.RepeatBehavior = RepeatBehavior.Forever;
            myStoryboard.Children.Add(doubleanimation);

            Storyboard.SetTargetName(doubleanimation, text1.Name);
            Storyboard.SetTargetProperty(doubleanimation, new PropertyPath(Canvas.LeftProperty));

            myStoryboard.Completed += new EventHandler(MyStoryboard_Completed);

            myStoryboard.Begin(text1);
        }

        private static void MyStoryboard_Completed(object sender, EventArgs e)
        {

        }

        private void frmMain_ContentRendered(object sender, EventArgs e)
        {
        }

        private void frmMain_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A ClickCount of 2 makes this a double-click. ShowDialog blocks until the dialog
            // closes, and isHere keeps it from opening while an MsbBox is in the grid.
            if (e.ClickCount == 2)
            {
                if (!isHere())
                {
                    云标Windows信息发布系统.passBox p = new 云标Windows信息发布系统.passBox();
                    p.ParentWindow = this;
                    p.ShowDialog();
                }
            }
        }

        //添加信息框
        public void addIntoBoxPan()
        {
            mb = new MsbBox();
            mb.ParentWindow = this;
            mb.VerticalAlignment = VerticalAlignment.Center;
            mb.HorizontalAlignment = HorizontalAlignment.Center;
            mygrid.Children.Add(mb);
        }

        //移除信息框
        public void RemoveBoxPan()
        {
            // Only the first MsbBox is removed; the break also ends the index loop right after the
            // collection shifts.
            for (int i = 0; i < mygrid.Children.Count; i++)
            {
                if (mygrid.Children[i] is MsbBox)
                {
                    mygrid.Children.Remove(mygrid.Children[i]);
                    break;
                }
            }

        }


        /// <summary>
        /// True when any child of the grid is an MsbBox.
        /// </summary>
        public bool isHere()
        {
            bool isHere = false;
            for (int i = 0; i < mygrid.Children.Count; i++)
            {
                if (mygrid.Children[i] is MsbBox)
                {
                    isHere = true;
                    break;
                }
            }
            return isHere;
        }
    }
}
