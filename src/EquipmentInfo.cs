namespace InfoDiffusion
{
    /// <summary>
    /// 设备信息
    /// </summary>
    public class EquipmentInfo
    {
        public string MachineName;
        /// <summary>
        /// Null when no interface that is up and not loopback is found, or it has no IPv4 address.
        /// </summary>
        public string IpAddress;
        public string MacAddress;
        public bool NetworkAvailable;
    }
}
