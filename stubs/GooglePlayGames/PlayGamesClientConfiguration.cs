// Stand-in for the Play Games plug-in's PlayGamesClientConfiguration: whether saved games are enabled and the delegate that receives invitations.
namespace GooglePlayGames.BasicApi;

public class PlayGamesClientConfiguration {
	internal bool SavedGamesEnabled;
	internal InvitationReceivedDelegate InvitationDelegate;

	public class Builder {
		bool savedGames;
		InvitationReceivedDelegate invitationDelegate;

		public Builder EnableSavedGames() {
			savedGames = true;
			return this;
		}

		public Builder WithInvitationDelegate(InvitationReceivedDelegate invitationDelegate) {
			this.invitationDelegate = invitationDelegate;
			return this;
		}

		public PlayGamesClientConfiguration Build() {
			return new PlayGamesClientConfiguration { SavedGamesEnabled = savedGames, InvitationDelegate = invitationDelegate };
		}
	}
}
