/*
 * Derives the IPC remoting port, object name and URL from one port name, so all three stay
 * consistent.
 */
namespace RemotingInterface
{
    public static class Constants
    {
        public const string RemotingServerPortName= "Support64Bit";
        public const string RemotingServerObjectName = RemotingServerPortName + ".rem";
        public const string RemotingServerUrl = "ipc://" + RemotingServerPortName + "/" + RemotingServerObjectName;
    }
}
