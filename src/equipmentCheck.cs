using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace InfoDiffusion
{
    /// <summary>
    /// 设备检测
    /// </summary>
    public class equipmentCheck
    {
        /// <summary>
        /// 检测结果提示
        /// </summary>
        public string outmsg;

        /// <summary>
        /// 检测设备信息并存入UtileTool.eqinfo；在后台线程运行，不操作界面，不抛出异常
        /// </summary>
        public void checkApp()
        {
            try
            {
                EquipmentInfo info = new EquipmentInfo();
                info.MachineName = Environment.MachineName;
                info.NetworkAvailable = NetworkInterface.GetIsNetworkAvailable();
                // Takes the first interface that is up and not loopback. With several adapters,
                // the order the system returns decides which one is reported.
                NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n =>
                    n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
                if (nic != null)
                {
                    info.MacAddress = nic.GetPhysicalAddress().ToString();
                    // Only IPv4 is considered, so an IPv6-only adapter leaves IpAddress null.
                    UnicastIPAddressInformation ip = nic.GetIPProperties().UnicastAddresses
                        .FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
                    if (ip != null)
                        info.IpAddress = ip.Address.ToString();
                }
                // eqinfo is assigned only after every field has been set.
                UtileTool.eqinfo = info;
                outmsg = info.NetworkAvailable ? "设备检测完成，网络已连接！" : "设备检测完成，网络未连接！";
            }
            catch (Exception e)
            {
                new Log().WriteLog("设备检测失败！异常信息：" + e.Message, Log.LogType.File, e.StackTrace);
                outmsg = "设备检测失败！" + e.Message;
            }
        }
    }
}
