// Stand-in for the Play Games plug-in's RealTimeMultiplayerListener: what a room tells the game (GameConfig implements it).
namespace GooglePlayGames.BasicApi.Multiplayer;

public interface RealTimeMultiplayerListener {
	void OnRoomSetupProgress(float percent);
	void OnRoomConnected(bool success);
	void OnLeftRoom();
	void OnParticipantLeft(Participant participant);
	void OnPeersConnected(string[] participantIds);
	void OnPeersDisconnected(string[] participantIds);
	void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
}
