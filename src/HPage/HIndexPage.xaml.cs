/*
 * Fills a full-screen grid with one slide control per column and, once every column has one, has
 * the owning window start its scrolling text. On load the page sizes the grid to the primary
 * screen and picks a background image from the background folder. With content paths, it starts a
 * background thread that adds the slides one at a time through the dispatcher; with none, it shows
 * a fixed fallback image instead. The thread ends by aborting itself, and its abort handler is
 * what calls MainWindow.playScrollText, so ParentWindow has to be set before the page loads.
 */
namespace InfoDiffusion.HPage
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    using System.Windows.Media.Animation;

    /// <summary>
    /// HIndexPage.xaml 的交互逻辑
    /// </summary>
    public partial class HIndexPage : Page
    {
        /// <summary>
        /// Set by MainWindow before the page enters the frame; read only in the loading thread's
        /// abort handler to start the scrolling text.
        /// </summary>
        private MainWindow _parentWin;
        private int s = 0;
        /// <summary>
        /// Kept so the loading thread can abort itself once the last column has its slide.
        /// </summary>
        private Thread loadThread;


        public HIndexPage()
        {
            InitializeComponent();
        }

        public MainWindow ParentWindow
        {
            get { return _parentWin; }
            set { this._parentWin = value; }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                UtileTool.setLayOutBox(box);

                box.Width = SystemParameters.PrimaryScreenWidth;
                box.Height = SystemParameters.PrimaryScreenHeight;

                //添加系统生成的背景
                LoadBg();

                // Only the thread branch leads to playScrollText; in the fallback branch one
                // Border holding H_Bg.png fills the grid, and nothing is added when that file is
                // missing.
                if (UtileTool.contentPathList.Count > 0)
                {
                    loadThread = new Thread(new ThreadStart(setContent));
                    loadThread.IsBackground = true;
                    loadThread.Start();
                }
                else
                {
                    string path = UtileTool.getAppPath(@"\resouce\H_Bg.png");
                    if (File.Exists(path))
                    {
                        Border b1 = new Border();
                        b1.Background = new ImageBrush(new BitmapImage(new Uri(path)));
                        box.Children.Add(b1);
                    }
                }



            }
            catch (Exception ex)
            {
                new Log().WriteLog(ex.Message, Log.LogType.Layout, ex.StackTrace);
            }

        }

        private void box_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
        private void LoadBg()
        {
            if (box == null) return;
            List<object> objstr = UtileTool.getImgsFromFolder(UtileTool.getAppPath(@"\background"));
            if (objstr != null)
            {
                foreach (var item in objstr)
                {
                    // LastIndexOf gives -1 when there is no backslash, so the whole string is
                    // kept; background\h1.jpg gives h1.jpg. Contains is case-sensitive, so a file
                    // named H1.jpg is not picked.
                    string filename = item.ToString().Substring(item.ToString().LastIndexOf("\\") + 1);
                    // The first file whose name contains "h" becomes the background; the failure is
                    // logged once, only when no file matches.
                    if (filename.Contains("h"))
                    {
                        box.Background = new ImageBrush(new BitmapImage(new Uri(item.ToString())));
                        break;
                    }
                }
                // An empty image list logs nothing.
                if (objstr.Count > 0 && box.Background == null)
                    new Log().WriteLog("获取横版背景图片失败！", Log.LogType.File, "HIndex-01");
            }
        }
        /// <summary>
        /// Adds a slide for every column in one pass, each taking the path at the same index as its
        /// column, so contentPathList needs at least as many entries as there are columns.
        /// </summary>
        private void setChildBox()
        {
            s = 0;
            foreach (var item in box.ColumnDefinitions)
            {
                SlideCtl s_ctl = new SlideCtl();
                s_ctl.Path = UtileTool.contentPathList[s];
                s_ctl.CtlHeight = this.ActualHeight;
                s_ctl.CtlWidth = this.ActualWidth / box.ColumnDefinitions.Count;
                Grid.SetColumn(s_ctl, s);
                box.Children.Add(s_ctl);
                s++;
            }
        }
        
        /// <summary>
        /// Dispatcher.Invoke blocks until the UI thread has added one slide and advanced the index,
        /// so the check below sees the new count. With 3 columns on a 1920-wide page, each slide is
        /// 640 wide, and slides arrive about 500 ms apart. After the third add the index is 3,
        /// which is greater than 2, so Abort runs.
        /// </summary>
        private void setContent()
        {
            while (true)
            {
                try
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        SlideCtl s_ctl = new SlideCtl();
                        s_ctl.Path = UtileTool.contentPathList[s];
                        s_ctl.CtlHeight = this.ActualHeight;
                        s_ctl.CtlWidth = this.ActualWidth / box.ColumnDefinitions.Count;
                        Grid.SetColumn(s_ctl, s);
                        box.Children.Add(s_ctl);
                        s++;
                    }));
                    if (s > box.ColumnDefinitions.Count - 1)
                    {
                        if (loadThread != null)
                        {
                            // Abort raises ThreadAbortException on this same thread. The handler
                            // below starts the window's ticker, and the exception is rethrown when
                            // that handler ends, so neither the Sleep nor the loop runs again.
                            loadThread.Abort();
                            
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                       _parentWin.playScrollText();
                    }));
                }
                catch (Exception ex)
                {
                    // Any other exception is logged, and the loop retries after the sleep.
                    new Log().WriteLog(ex.Message, Log.LogType.Layout, ex.StackTrace);
                }

                Thread.Sleep(500);
            }
        }
    }
}
