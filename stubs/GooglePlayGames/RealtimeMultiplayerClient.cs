// Stand-in for the Play Games plug-in's real-time multiplayer client: one in-memory room at a time, whose opponent a test or the example host plays through the calls marked as the stand-in's own.
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.BasicApi.Multiplayer;

public class RealtimeMultiplayerClient {
	public const string OpponentId = "p_opponent";

	readonly PlayGamesPlatform platform;
	readonly Participant self = new Participant(PlayGamesLocalUser.Id, PlayGamesLocalUser.Name);
	RealTimeMultiplayerListener room; // the room's listener; null when there is no room
	Participant opponent; // who joined the room, named by GetParticipant even after leaving it
	bool opponentConnected;
	Invitation invitation; // the one waiting in the inbox
	bool autoAccept, delivered;
	int invitationCount;

	internal RealtimeMultiplayerClient(PlayGamesPlatform platform) {
		this.platform = platform;
	}

	// The stand-in's own: a copy of each message the game sent to a connected opponent.
	public readonly List<byte[]> SentMessages = new List<byte[]>();
	// The stand-in's own: a room is waiting for an opponent / an opponent is connected.
	public bool Waiting => room != null && opponent == null;
	public bool Connected => room != null && opponentConnected;

	public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) {
		Open(listener);
	}

	public void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) {
		Open(listener);
	}

	void Open(RealTimeMultiplayerListener listener) {
		room = listener;
		opponent = null;
		opponentConnected = false;
		Debug.Log("Play Games: a room waits for an opponent");
		listener.OnRoomSetupProgress(20f);
	}

	void Connect(RealTimeMultiplayerListener listener, Participant other) {
		room = listener;
		opponent = other;
		opponentConnected = true;
		listener.OnRoomSetupProgress(100f);
		listener.OnPeersConnected(new[] { other.ParticipantId });
		listener.OnRoomConnected(true);
	}

	// Joins the inviter's room, which connects at once.
	public void AcceptInvitation(string invitationId, RealTimeMultiplayerListener listener) {
		Invitation accepted = invitation;
		if (accepted == null || accepted.InvitationId != invitationId) {
			Debug.Log("Play Games: no invitation " + invitationId);
			listener.OnRoomConnected(false);
			return;
		}
		invitation = null;
		Connect(listener, accepted.Inviter);
	}

	public void AcceptFromInbox(RealTimeMultiplayerListener listener) {
		if (invitation == null)
			Debug.Log("Play Games: the inbox is empty");
		else
			AcceptInvitation(invitation.InvitationId, listener);
	}

	public void DeclineInvitation(string invitationId) {
		if (invitation != null && invitation.InvitationId == invitationId) {
			invitation = null;
		}
	}

	// The listener hears of the leave on the next frame, after this call has returned, as from the service.
	public void LeaveRoom() {
		RealTimeMultiplayerListener left = room;
		if (left == null) {
			Debug.Log("Play Games: no room to leave");
			return;
		}
		room = null;
		opponent = null;
		opponentConnected = false;
		EngineLoop.Callback(left.OnLeftRoom);
	}

	public Participant GetSelf() {
		return self;
	}

	public List<Participant> GetConnectedParticipants() {
		List<Participant> list = new List<Participant>();
		if (Connected) {
			list.Add(self);
			list.Add(opponent);
			list.Sort((a, b) => string.CompareOrdinal(a.ParticipantId, b.ParticipantId));
		}
		return list;
	}

	public Participant GetParticipant(string participantId) {
		if (participantId == self.ParticipantId)
			return self;
		return opponent != null && opponent.ParticipantId == participantId ? opponent : null;
	}

	public void SendMessageToAll(bool reliable, byte[] data) {
		if (Connected && data != null)
			SentMessages.Add((byte[])data.Clone());
		else
			Debug.Log("Play Games: message dropped, no opponent connected");
	}

	// The stand-in's own: an opponent joins the waiting room, which connects. False if no room waits.
	public bool OpponentJoins(string displayName, string participantId = OpponentId) {
		if (!Waiting || participantId == self.ParticipantId)
			return false;
		Connect(room, new Participant(participantId, displayName));
		return true;
	}

	// The stand-in's own: the connected opponent sends the game a message.
	public bool OpponentSends(byte[] data) {
		if (!Connected)
			return false;
		room.OnRealTimeMessageReceived(true, opponent.ParticipantId, (byte[])data.Clone());
		return true;
	}

	// The stand-in's own: the opponent disconnects; the room stays until the game leaves it.
	public bool OpponentLeaves() {
		if (!Connected)
			return false;
		opponentConnected = false;
		room.OnPeersDisconnected(new[] { opponent.ParticipantId });
		return true;
	}

	// The stand-in's own: an invitation arrives and waits in the inbox until accepted or declined.
	// It goes to the configuration's delegate now, or when the game configures one.
	public Invitation DeliverInvitation(string inviterName, bool autoAccept, string inviterId = OpponentId) {
		Invitation sent = new Invitation("inv_" + ++invitationCount, new Participant(inviterId, inviterName));
		invitation = sent;
		this.autoAccept = autoAccept;
		delivered = false;
		DeliverWaitingInvitation();
		return sent;
	}

	internal void DeliverWaitingInvitation() {
		PlayGamesClientConfiguration config = platform.Configuration;
		if (invitation == null || delivered || config == null || config.InvitationDelegate == null)
			return;
		delivered = true;
		config.InvitationDelegate(invitation, autoAccept);
	}
}
