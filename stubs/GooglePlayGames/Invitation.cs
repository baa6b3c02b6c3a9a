// Stand-in for the Play Games plug-in's Invitation: an invitation to the inviter's room, named by its id.
namespace GooglePlayGames.BasicApi.Multiplayer;

public class Invitation {
	public Invitation(string invitationId, Participant inviter) {
		InvitationId = invitationId;
		Inviter = inviter;
	}

	public string InvitationId { get; }
	public Participant Inviter { get; }
}
