// Stand-in for the Play Games plug-in's InvitationReceivedDelegate: what the game gives the configuration to hear of an invitation.
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi;

public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
