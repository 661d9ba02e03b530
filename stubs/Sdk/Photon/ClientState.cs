/*
 * Stand-in for Photon PUN's ClientState: the detailed connection state, in the order the stand-in
 * goes through it.
 */
public enum ClientState
{
    PeerCreated,
    ConnectingToMasterserver,
    ConnectedToMaster,
    JoinedLobby,
    Joining,
    Joined
}
