/*
 * Describes one server entry as plain data: private fields behind get/set properties, filled all
 * at once by the single constructor. Nothing checks the values, so callers own their correctness.
 * ToString builds a display label from a fixed prefix and ListAreaName.
 */
namespace Launcher_win
{
    public class Person
    {
        private int _platFormId;
        private string _channelid;
        /// <summary>
        /// Unsigned, so negative server ids cannot be stored.
        /// </summary>
        private uint _serverid;
        private string _groupName;
        private string _listAreaName;
        private string _reaDistrictName;
        private string _serverAddress;
        /// <summary>
        /// ushort limits the port to 0–65535, so larger values must be narrowed before they are
        /// passed in.
        /// </summary>
        private ushort _loginPort;
        private ushort _registeredPorts;
        /// <summary>
        /// The only constructor assigns this field, so the "Client.exe" default is always replaced,
        /// even by null.
        /// </summary>
        private string _clientFileName = "Client.exe";

        public int PlatFormID
        {
            get { return _platFormId; }
            set { _platFormId = value; }
        }

        public string ChannelID
        {
            get { return _channelid; }
            set { _channelid = value; }
        }

        public uint Serverid
        {
            get { return _serverid; }
            set { _serverid = value; }
        }

        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        public string ListAreaName
        {
            get { return _listAreaName; }
            set { _listAreaName = value; }
        }

        public string ReaDistrictName
        {
            get { return _reaDistrictName; }
            set { _reaDistrictName = value; }
        }

        public string ServerAddress
        {
            get { return _serverAddress; }
            set { _serverAddress = value; }
        }

        public ushort LoginPort
        {
            get { return _loginPort; }
            set { _loginPort = value; }
        }

        public ushort RegisteredPorts
        {
            get { return _registeredPorts; }
            set { _registeredPorts = value; }
        }

        public string ClientFileName
        {
            get { return _clientFileName; }
            set { _clientFileName = value; }
        }

        public override string ToString()
        {
            // C# treats a null operand in string concatenation as empty, so a null ListAreaName
            // gives just the prefix and never throws.
            return "区服:" + ListAreaName;
        }

        /// <summary>
        /// Each argument fills the property of the same name. Nothing is checked, so null strings
        /// are stored as given.
        /// </summary>
        public Person(string groupName, string listAreaName, string reaDistrictName, string serverAddress, ushort loginPort,
            ushort registeredPorts, uint serverId, int platFormId, string channelId, string clientFileName)
        {
            GroupName = groupName;
            ListAreaName = listAreaName;
            ReaDistrictName = reaDistrictName;
            ServerAddress = serverAddress;
            LoginPort = loginPort;
            RegisteredPorts = registeredPorts;
            Serverid = serverId;
            PlatFormID = platFormId;
            ChannelID = channelId;
            ClientFileName = clientFileName;
        }
    }
}
