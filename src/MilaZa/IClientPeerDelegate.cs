/*
 * Callback contract for ClientPeer events: connect, disconnect, error text and send completion.
 */
namespace MilaZa
{
    public interface IClientPeerDelegate
    {
        void OnConnected(string hostAddressWithPort, ClientPeer peer);

        void OnDisconnected(ClientPeer peer);

        void OnErrorInfo(string error, ClientPeer peer);

        void OnSendDataDone(ClientPeer peer);
    }
}
