/*
 * Holds the application's shared state in static fields: orientation, content folder paths and the
 * values read from config\config.xml. It also offers helpers for paths, full-screen windows,
 * images and z-order. At startup checkVHPage sets PageType, CreateXmlFile writes a default config
 * if none exists, and GetXmlMsg copies the file's values into the fields. setLayOutBox later
 * splits a grid into one column or row per content subfolder, depending on PageType. writeIntoXml
 * changes one config element and its matching field. Errors are written to the log and are not
 * rethrown.
 */
using InfoDiffusion.Words;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Xml;

namespace InfoDiffusion
{
    public static class UtileTool
    {
        /// <summary>
        /// 设备信息
        /// </summary>
        public static EquipmentInfo eqinfo;
        /// <summary>
        /// 页面类型 0表示横向展示 1表示竖向展示
        /// </summary>
        public static int PageType = 0;
        /// <summary>
        /// 内容存储路径列表
        /// </summary>
        public static List<String> contentPathList;    //内容存储路径
        /// <summary>
        /// 字幕内容
        /// </summary>
        public static string scrollContent = "";      //字幕内容
        /// <summary>
        /// 字幕时间
        /// </summary>
        public static int scrollTime = 20;            //字幕时间
        /// <summary>
        /// 字幕滚动速度
        /// </summary>
        public static int scrollSpeed = 120;          //字幕滚动速度
        /// <summary>
        /// 密码
        /// </summary>
        public static string PassWord;
        /// <summary>
        /// 切换时间
        /// </summary>
        public static int slidetime = -1;             //切换时间

        /// <summary>
        /// 自动检测垂直还是水平
        /// </summary>
        public static void checkVHPage()
        {
            // The comparison is strict, so a square screen counts as landscape (0).
            if (SystemParameters.PrimaryScreenHeight > SystemParameters.PrimaryScreenWidth)
            {
                PageType = 1;
            }
            else
            {
                PageType = 0;
            }
        }
        /// <summary>
        /// 文件夹子目录路径集合
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        public static string getAppPath(string folderPath)
        {
            string basePath = System.AppDomain.CurrentDomain.BaseDirectory;
            // IndexOf finds the first "\bin", which also matches a folder whose name starts with
            // bin. When found, everything from there on is cut, so X:\app\bin\Debug\ gives X:\app.
            // Otherwise only the trailing backslash is trimmed. folderPath must therefore start
            // with a backslash.
            int binIndex = basePath.IndexOf("\\bin");    //不在bin下运行（已安装）时用程序所在文件夹
            string path = binIndex < 0 ? basePath.TrimEnd('\\') : basePath.Substring(0, binIndex);
            path += folderPath;
            return path;
        }
        /// <summary>
        /// 设置屏幕 全屏
        /// </summary>
        public static void setScreen(Window win)
        {
            // Gives a borderless window that cannot be resized, placed at the origin and sized to
            // the primary screen.
            win.WindowState = WindowState.Normal;
            win.ResizeMode = ResizeMode.NoResize;
            win.WindowStyle = WindowStyle.None;
            win.Left = 0.0;
            win.Top = 0.0;
            win.Width = SystemParameters.PrimaryScreenWidth;
            win.Height = SystemParameters.PrimaryScreenHeight;
            string path = "\\systemIco\\system.ico";
            if (File.Exists(getAppPath(path)))
            {
                win.Icon = GetImage(getAppPath(path));
            }
        }

        /// <summary>
        /// 加载图片
        /// </summary>
        /// <param name="imagePath"></param>
        /// <returns></returns>
        public static BitmapImage GetImage(string imagePath)
        {
            // Returns an empty, uninitialized BitmapImage when the file is missing or loading
            // fails, never null.
            BitmapImage image = new BitmapImage();
            try
            {
                if (File.Exists(imagePath))
                {
                    image.BeginInit();
                    // With OnLoad, the pixels are read during EndInit, so disposing the memory
                    // stream afterwards is allowed. Reading the bytes first leaves the file
                    // unlocked, and Freeze lets the image be used from other threads.
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    using (Stream fs = new MemoryStream(File.ReadAllBytes(imagePath)))
                    {
                        image.StreamSource = fs;
                        image.EndInit();
                        image.Freeze();
                    }
                }
            }
            catch (Exception e)
            {
                new Log().WriteLog(e.Message,Log.LogType.File,e.StackTrace);
            }
            return image;
        }

        /// <summary>
        /// 设置布局
        /// </summary>
        /// <param name="grid"></param>
        public static void setLayOutBox(System.Windows.Controls.Grid grid)
        {
            // The path list is replaced on each call, but the grid's existing column and row
            // definitions are kept, so a second call on the same grid adds more.
            contentPathList = new List<String>();     //内容存储路径
            string path = getAppPath("\\content");
            if (Directory.Exists(path))
            {
                DirectoryInfo di = new DirectoryInfo(path);
                DirectoryInfo[] folders = di.GetDirectories();
                if (folders != null && folders.Length != 0)
                {
                    // Each subfolder gets one equal star-sized column in landscape or row in
                    // portrait. Its index in contentPathList matches that column or row index.
                    if (PageType == 0)
                    {
                        foreach (DirectoryInfo folder in folders)
                        {
                            contentPathList.Add(folder.FullName);
                            System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star);
                            grid.ColumnDefinitions.Add(column);
                        }

                    }
                    else
                    {
                        foreach (DirectoryInfo folder in folders)
                        {
                            contentPathList.Add(folder.FullName);
                            System.Windows.Controls.RowDefinition row = new System.Windows.Controls.RowDefinition();
                            row.Height = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star);
                            grid.RowDefinitions.Add(row);
                        }
                    }

                }
            }
        }
        /// <summary>
        /// 把图片放到最前层
        /// </summary>
        /// <param name="element"></param>
        public static void BringToFront(UIElement element)
        {
            // Only an Image or Border whose parent is a Grid is handled; anything else is ignored.
            if (element == null) return;
            Grid panel = null;
            if (element is Image img)
            {
                panel = img.Parent as Grid;
            }
            if (element is Border border)
            {
                panel = border.Parent as Grid;
            }
            if (panel == null) return;
            // The element itself is a child, so with at least two children the filtered sequence
            // has at least one sibling, and Max cannot run on an empty sequence.
            if (panel.Children.Count < 2) return;
            int maxIndex =
                panel.Children.OfType<UIElement>()
                         .Where(x => x != element)
                         .Select(x => Panel.GetZIndex(x))
                         .Max();
            // The element is set one above its highest sibling: siblings at 0 and 3 give it 4.
            Panel.SetZIndex(element, maxIndex + 1);
        }
        /// <summary>
        /// 获取指定文件夹图片路径
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<object> getImgsFromFolder(string path)
        {
            // Returns an empty list if the folder is missing. If an exception occurs, it returns
            // whatever paths were added before it.
            List<object> imageList = null;
            try
            {
                imageList = new List<object>();
                string strExt = "";
                if (Directory.Exists(path))
                {
                    DirectoryInfo TheFolder = new DirectoryInfo(path);
                    FileInfo[] clsFileInfo = TheFolder.GetFiles();
                    clsFileInfo = clsFileInfo.OrderBy(x => x.Name, new FileComparer()).ToArray();
                    foreach (FileInfo fileInfo in clsFileInfo)//遍历文件
                    {
                        strExt = Path.GetExtension(fileInfo.FullName);
                        // The extension check ignores case but accepts only .jpg and .png, so a
                        // file named .jpeg is skipped.
                        if (strExt.ToLower() == ".jpg" || strExt.ToLower() == ".png")
                        {
                            imageList.Add(fileInfo.FullName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                new Log().WriteLog("获取图片失败！失败信息：" + e.Message, Log.LogType.File, e.StackTrace);
            }
            return imageList;
        }
        /// <summary>
        /// 创建xml文件
        /// </summary>
        public static void CreateXmlFile()
        {
            // The file is written only when missing. The config folder is not created, so Save
            // throws and the error is logged if that folder does not exist.
            string xmlPath = getAppPath("\\config\\config.xml");

            XmlDocument Config = new XmlDocument();     //interface xml document
            try
            {
                if (!File.Exists(xmlPath))
                {
                    Config.AppendChild(Config.CreateXmlDeclaration("1.0", "UTF-8", null));             //set the encoding way
                    XmlElement xmlElem = Config.CreateElement("Data");
                    // TimeLong must stay the first child, because GetXmlMsg reads it by position
                    // rather than by name.
                    XmlElement xml = Config.CreateElement("TimeLong");
                    xml.InnerText = "5";
                    xmlElem.AppendChild(xml);
                    XmlElement xmlpass = Config.CreateElement("pass");
                    xmlpass.InnerText = "123";   //密码默认
                    xmlElem.AppendChild(xmlpass);
                    XmlElement xmlslidetime = Config.CreateElement("TextSlideTime");
                    xmlslidetime.InnerText = "60";   //字幕时间默认60秒
                    xmlElem.AppendChild(xmlslidetime);
                    XmlElement xmlslide = Config.CreateElement("SlideText");
                    xmlslide.InnerText = "";   //字幕默认为空
                    xmlElem.AppendChild(xmlslide);
                    Config.AppendChild(xmlElem);
                    Config.Save(xmlPath);
                }
            }
            catch(Exception e)
            {
                new Log().WriteLog("创建配置文件失败！异常信息：" + e.Message, Log.LogType.File, e.StackTrace+ " UtileTool.cs 223行");
            }
        }
        /// <summary>
        /// 读取xml文件   读取轮播时间，为了之后做优化空间
        /// </summary>
        public static void GetXmlMsg()
        {
            XmlDocument Config = new XmlDocument();
            // With no resolver, external resources referenced by the file are not fetched while
            // loading.
            Config.XmlResolver = null;
            XmlNode Node = null;
            try
            {
              
                string xmlPath = getAppPath("\\config\\config.xml");
                if (File.Exists(xmlPath))
                {
                    Config.Load(xmlPath);
                    Node = Config.SelectSingleNode("Data");
                    XmlNodeList node = Node.ChildNodes;
                  // If the first child is not an element (for example a comment), the cast gives
                  // null and the read fails. The fields are set in order, so a failure partway
                  // leaves earlier fields updated and later ones at their previous values.
                  XmlElement timelong = node[0] as XmlElement;
                    slidetime = int.Parse(timelong.InnerText);
                    XmlElement passXml = Node.SelectSingleNode("pass") as XmlElement;
                    PassWord = passXml.InnerText;

                    XmlElement slidetimeXml = Node.SelectSingleNode("TextSlideTime") as XmlElement;
                    scrollTime = int.Parse(slidetimeXml.InnerText);
                    XmlElement slidexml = Node.SelectSingleNode("SlideText") as XmlElement;
                    // This sets scrollTime and scrollContent only; scrollSpeed keeps its default
                    // of 120.
                    scrollContent = slidexml.InnerText;
                    new Log().WriteLog("读取xml文件成功！", Log.LogType.File, "UT-308");
                }
            }
            catch (Exception e)
            {
                new Log().WriteLog("读取xml文件失败!异常信息:" +e.Message, Log.LogType.File, "UtileTool.cs 232行");
            }
        }

        /// <summary>
        /// 写入xml文件
        /// </summary>
        /// <param name="xmlnode"></param>
        /// <param name="content"></param>
        public static void writeIntoXml(string xmlnode, string content)
        {
            XmlDocument Config = new XmlDocument();
            Config.XmlResolver = null;
            XmlNode Node = null;
            XmlElement element = null;
            try
            {
                string xmlPath = getAppPath("\\config\\config.xml");
                if (File.Exists(xmlPath))
                {
                    Config.Load(xmlPath);
                    Node = Config.SelectSingleNode("Data");
                    // A missing element gives null here. The exception is then logged and skips
                    // Save, so the file is left unchanged.
                    element = Node.SelectSingleNode(xmlnode) as XmlElement;
                    element.InnerText = content;
                    // The field is updated only for TimeLong, pass and TextSlideTime; SlideText
                    // changes only the file. A non-numeric value for a numeric node makes
                    // int.Parse throw before Save, so the file keeps its old value.
                    if (xmlnode == "TimeLong")  //切换时间
                    {
                        slidetime = int.Parse(content);
                    }
                    if (xmlnode == "pass")   //密码
                    {
                        PassWord = content;
                    }
                    if (xmlnode == "TextSlideTime")  //字幕时间
                    {
                        scrollTime = int.Parse(content);
                    }
                }
                Config.Save(xmlPath);
            }
            catch(Exception e)
            {
                new Log().WriteLog("写入xml文件失败!异常信息:" + e.Message, Log.LogType.File, "UtileTool.cs 232行");
            }
        }
    }
}
