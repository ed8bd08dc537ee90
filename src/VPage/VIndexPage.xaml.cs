/*
 * Fills a full-screen grid with one slide control per row, each as wide as the page and one row's
 * share of its height, then has the owning window start its scrolling text. On load it sizes the
 * grid to the primary screen and takes a background image from the background folder. When
 * contentPathList is non-empty, a background thread adds the slides one by one through the
 * dispatcher. When it is null or empty, the page shows V_Bg.png if that file exists. The thread
 * stops by aborting itself, and its abort handler calls MainWindow.playScrollText, so ParentWindow
 * must be set before loading.
 */
namespace InfoDiffusion.VPage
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

    /// <summary>
    /// VIndexPage.xaml 的交互逻辑
    /// </summary>
    public partial class VIndexPage : Page
    {
        /// <summary>
        /// Assigned by MainWindow before the page is shown; used only to start the scrolling text
        /// once every row is filled.
        /// </summary>
        private MainWindow _parentWin;
        private int s = 0;
        /// <summary>
        /// Lets the loading thread abort itself after the last row.
        /// </summary>
        private Thread loadThread;

        public VIndexPage()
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

                // The null check comes first, so a missing list falls through to the fixed image
                // instead of throwing; that branch never starts the ticker.
                if (UtileTool.contentPathList != null&&UtileTool.contentPathList.Count>0)
                {
                    loadThread = new Thread(new ThreadStart(setContent));
                    loadThread.IsBackground = true;
                    loadThread.Start();
                }
                else
                {
                    string path = UtileTool.getAppPath(@"\resouce\V_Bg.png");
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

        //添加系统背景
        private void LoadBg()
        {
            if (box == null) return;
            List<object> objstr = UtileTool.getImgsFromFolder(UtileTool.getAppPath(@"\background"));
            if (objstr != null)
            {
                foreach (var item in objstr)
                {
                    // The name after the last backslash, or the whole string when there is none;
                    // Contains("v") is case-sensitive, so V1.jpg does not match.
                    string filename = item.ToString().Substring(item.ToString().LastIndexOf("\\") + 1);
                    // The first file whose name contains "v" becomes the background; a failure is
                    // logged once, only when no file matches.
                    if (filename.Contains("v"))
                    {
                        box.Background = new ImageBrush(new BitmapImage(new Uri(item.ToString())));
                        break;
                    }
                }
                // If the image list is empty, nothing is logged.
                if (objstr.Count > 0 && box.Background == null)
                    new Log().WriteLog("获取竖版背景图片失败！", Log.LogType.File, "VIndex-01");
            }
        }

        private void box_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }


        /// <summary>
        /// Adds a slide for every row at once, each taking the path at its row's index, so
        /// contentPathList needs at least as many entries as there are rows.
        /// </summary>
        private void setChildBox()
        {
            s = 0;
            foreach (var item in box.RowDefinitions)
            {
                SlideCtl s_ctl = new SlideCtl();
                s_ctl.Path = UtileTool.contentPathList[s];
                s_ctl.CtlHeight = this.ActualHeight / box.RowDefinitions.Count;
                s_ctl.CtlWidth = this.ActualWidth;
                Grid.SetRow(s_ctl, s);
                box.Children.Add(s_ctl);
                s++;
            }
        }


        /// <summary>
        /// Each pass waits on Dispatcher.Invoke while the UI thread adds the slide for the next
        /// row. With a page 1080 high and 4 rows, each slide is 270 high. After the fourth add the
        /// index is 4, which is greater than 3, so Abort runs.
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
                        s_ctl.CtlHeight = this.ActualHeight / box.RowDefinitions.Count;
                        s_ctl.CtlWidth = this.ActualWidth;
                        Grid.SetRow(s_ctl, s);
                        box.Children.Add(s_ctl);
                        s++;
                    }));
                    if (s > box.RowDefinitions.Count - 1)
                    {
                        if (loadThread != null)
                        {
                            // Abort throws ThreadAbortException here; the handler starts the
                            // ticker, and the exception is rethrown at the end of that handler,
                            // which ends the thread.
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
                    // Other exceptions are logged, and the loop tries again after the 200 ms
                    // pause.
                    new Log().WriteLog(ex.Message, Log.LogType.Layout, ex.StackTrace);
                }
                Thread.Sleep(200);
            }
        }

    }
}
