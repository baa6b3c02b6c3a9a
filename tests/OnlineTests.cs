/*
 * Plays online matches against an opponent scripted through RealtimeMultiplayerClient: the tests
 * inject joins, leaves and messages with OpponentJoins and OpponentSends, and read what the game
 * sent from SentMessages. Each message is one type byte and a body: R carries an int, S a
 * PieceModel value, M a five-character move then an int time, P a ChessPieceType, C UTF-8 text,
 * and A and Q are empty. Match settles the colours and Game adds the set choices, so most tests
 * start from a live position.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 13: online play against an opponent played through the Play Games stand-in.
/// </summary>
public class OnlineTests
{
	static RealtimeMultiplayerClient RealTime
	{
		get { return PlayGamesPlatform.Instance.RealTime; }
	}

	/// <summary>
	/// The type is cast to one byte, so only chars below 256 keep their value.
	/// </summary>
	static byte[] Message(char type, byte[] body)
	{
		List<byte> message = new List<byte> { (byte)type };
		message.AddRange(body);
		return message.ToArray();
	}

	/// <summary>
	/// The body is ASCII text such as E7-E5 and then the time as four bytes in BitConverter's
	/// machine byte order; the game's own M messages are read back at offsets 1 and 6 in the same
	/// layout.
	/// </summary>
	static byte[] Move(string move, int time)
	{
		List<byte> body = new List<byte>(Encoding.ASCII.GetBytes(move));
		body.AddRange(BitConverter.GetBytes(time));
		return Message('M', body.ToArray());
	}

	/// <summary>
	/// The type is compared with the first byte; FindLast gives null when no such message was sent.
	/// </summary>
	static byte[] Sent(char type)
	{
		return RealTime.SentMessages.FindLast(m => m[0] == type);
	}

	/// <summary>
	/// A quick match from the menu: the opponent joins and sends its random number, offset from
	/// ours (or equal), so that the colours are decided.
	/// </summary>
	static void Match(int offset, string opponentId = RealtimeMultiplayerClient.OpponentId)
	{
		Play.ToMenu();
		Play.Do("click Play_Online", "click Online_Random");
		RealTime.OpponentJoins("Rival", opponentId);
		// Our R message holds its int at offset 1; the reply adds offset to it, so -1 makes ours
		// larger, 1 smaller and 0 a tie.
		int mine = BitConverter.ToInt32(Sent('R'), 1);
		RealTime.OpponentSends(Message('R', BitConverter.GetBytes(mine + offset)));
		Play.Do("wait 1");
	}

	/// <summary>
	/// A match where we play white and both sets are chosen.
	/// </summary>
	static void Game()
	{
		Match(-1);
		Play.Do("click Select");
		RealTime.OpponentSends(Message('S', BitConverter.GetBytes((int)PieceModel.SK)));
		Play.Do("wait 1");
	}

	[Fact]
	public void AQuickMatchPlaysMovesBothWaysToAResultAndPostsTheScore()
	{
		Match(-1);
		Assert.Equal("Main", Play.Scene);
		Assert.Equal("Rival", Play.Text("OppoName"));
		Play.Do("click Select");
		// Our Select sends the carousel's first set, BB, as the S body.
		Assert.Equal((int)PieceModel.BB, BitConverter.ToInt32(Sent('S'), 1));
		RealTime.OpponentSends(Message('S', BitConverter.GetBytes((int)PieceModel.OR)));
		Play.Do("wait 1");
		Assert.Equal(PieceModel.OR, GameManager.instance.bi);
		Assert.Equal("your turn", Play.Text("Turn"));
		Play.Move(4, 1, 4, 3);
		Assert.Equal("E2-E4", Encoding.ASCII.GetString(Sent('M'), 1, 5));
		// The int after the move, at offset 6, must lie between 170 and 180.
		Assert.InRange(BitConverter.ToInt32(Sent('M'), 6), 170, 180);
		RealTime.OpponentSends(Move("E7-E5", 150));
		Play.Do("wait 8");
		Assert.Equal("rnbqkbnr/pppp1ppp/8/4p3/4P3/8/PPPP1PPP/RNBQKBNR w KQkq e6 0 2", Play.Fen);
		// The opponent's 150 shows as 2:30, minutes and seconds.
		Assert.Equal("2:30", Play.Text("OppoTime"));
		// An empty Q from the opponent ends the game as our victory and posts exactly one score.
		RealTime.OpponentSends(Message('Q', new byte[0]));
		Play.Do("wait 1");
		Assert.Equal("V i c t o r y", Play.Text("Result"));
		Assert.Single(PlayGamesPlatform.Instance.Scores("YOUR_LEADERBOARD_ID"));
		Play.Do("click OnOkClick");
		Assert.Equal("Menu", Play.Scene);
		Assert.False(RealTime.Connected);
		Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: ", Play.Output("click Play_Online", "click Online_Leaderboard"));
	}

	[Theory]
	[InlineData(-1, RealtimeMultiplayerClient.OpponentId, ChessPieceColor.White)]
	[InlineData(1, RealtimeMultiplayerClient.OpponentId, ChessPieceColor.Black)]
	[InlineData(0, RealtimeMultiplayerClient.OpponentId, ChessPieceColor.White)]
	[InlineData(0, "p_zed", ChessPieceColor.Black)]
	public void TheLargerNumberPlaysWhiteAndTheParticipantsDecideATie(int offset, string opponentId, ChessPieceColor color)
	{
		// Rows: an opponent number one below ours gives us white, one above gives black; on a tie
		// the ids decide, the default id giving white and p_zed black.
		Match(offset, opponentId);
		Assert.Equal("Main", Play.Scene);
		Assert.Equal(color, GameConfig.instance.myColor);
		RealTime.OpponentSends(Message('S', BitConverter.GetBytes((int)PieceModel.OR)));
		Play.Do("click Select", "wait 1");
		Assert.Equal(color == ChessPieceColor.White ? "your turn" : "waiting", Play.Text("Turn"));
	}

	[Fact]
	public void PromotionsAndChatGoBothWays()
	{
		Game();
		// setBoard jumps to a white pawn on a7 and a black pawn on h2, with white to move.
		GameManager.instance.setBoard(new GameState { _FEN = "4k3/P7/8/8/8/8/7p/4K3 w - - 0 1", _activePlayer = 1, _activePlayerColor = "W", _moveNum = 1,
			_wi = PieceModel.BB, _bi = PieceModel.SK });
		Play.Do("tap 0 6", "tap 0 7", "click promoteKnight", "wait 8");
		// Our promotion sends P with the knight's type and M with A7-A8.
		Assert.Equal((int)ChessPieceType.Knight, BitConverter.ToInt32(Sent('P'), 1));
		Assert.Equal("A7-A8", Encoding.ASCII.GetString(Sent('M'), 1, 5));
		// The opponent's P sets the piece for its next move, so H2-H1 arrives as a rook, as the
		// FEN shows.
		RealTime.OpponentSends(Message('P', BitConverter.GetBytes((int)ChessPieceType.Rook)));
		RealTime.OpponentSends(Move("H2-H1", 100));
		Play.Do("wait 8");
		Assert.Equal("N3k3/8/8/8/8/8/8/4K2r w - - 0 2", Play.Fen);

		Play.Do("click OpenPanel", "type hello", "click SendChat");
		// Chat goes out as C and the raw text; the log lists the newest line first, so hi comes
		// before hello.
		Assert.Equal("Chello", Encoding.UTF8.GetString(Sent('C')));
		RealTime.OpponentSends(Message('C', Encoding.UTF8.GetBytes("hi")));
		Assert.StartsWith(" [Rival]: hi\n [You]: hello", Play.Text("Messages"));
		Play.Do("click Resign");
		Assert.NotNull(Sent('Q'));
		Assert.Equal("D e f e a t", Play.Text("Result"));
	}

	[Fact]
	public void RunningOutOfTimeResigns()
	{
		Game();
		// Nineteen rounds of an A and a wait of 9 (171 in all) pass while we never move, until our
		// time runs out and we send Q.
		for (int i = 0; i < 19; i++)
		{
			RealTime.OpponentSends(Message('A', new byte[0]));
			Play.Do("wait 9");
		}
		Assert.NotNull(Sent('Q'));
		Assert.Equal("D e f e a t", Play.Text("Result"));
	}

	/// <summary>
	/// We play black: after a move each the win is ours.
	/// </summary>
	[Theory]
	[InlineData(false, "D r a w")]
	[InlineData(true, "V i c t o r y")]
	public void TheHeartbeatEndsTheGameAfterThreeMissedReplies(bool afterAMove, string title)
	{
		Match(1);
		RealTime.OpponentSends(Message('S', BitConverter.GetBytes((int)PieceModel.SK)));
		Play.Do("click Select", "wait 1");
		if (afterAMove)
		{
			RealTime.OpponentSends(Move("E2-E4", 170));
			Play.Do("wait 8");
			RealTime.OpponentSends(Message('A', new byte[0]));
			Play.Move(4, 6, 4, 4);
		}
		// Each A and wait of 9 keeps the game going; after these four, the wait of 40 with no A
		// ends it.
		for (int i = 0; i < 4; i++)
		{
			RealTime.OpponentSends(Message('A', new byte[0]));
			Play.Do("wait 9");
		}
		Assert.NotNull(Sent('A'));
		Assert.False(Play.Shown("GameOverPanel"));
		Play.Do("wait 40");
		Assert.Equal(title, Play.Text("Result"));

		// The next game starts its heartbeat afresh.
		Play.Do("click OnOkClick", "click Play_Online", "click Online_Random");
		RealTime.OpponentJoins("Rival");
		// An opponent number one above ours makes us black; then a wait of 11 with no A must not
		// end the new game.
		RealTime.OpponentSends(Message('R', BitConverter.GetBytes(BitConverter.ToInt32(Sent('R'), 1) + 1)));
		RealTime.OpponentSends(Message('S', BitConverter.GetBytes((int)PieceModel.SK)));
		Play.Do("wait 1", "click Select", "wait 11");
		Assert.False(Play.Shown("GameOverPanel"));
	}

	[Theory]
	[InlineData(false, "D r a w")]
	[InlineData(true, "V i c t o r y")]
	public void TheOpponentLeavingEndsTheGame(bool afterAMove, string title)
	{
		Game();
		if (afterAMove)
		{
			Play.Move(4, 1, 4, 3);
			RealTime.OpponentSends(Move("E7-E5", 150));
			Play.Do("wait 8");
		}
		// Leaving ends the game at once: a draw and no score before any move, a victory and one
		// posted score after a move each.
		RealTime.OpponentLeaves();
		Play.Do("wait 1");
		Assert.Equal(title, Play.Text("Result"));
		Assert.False(RealTime.Connected);
		Assert.Equal(afterAMove ? 1 : 0, PlayGamesPlatform.Instance.Scores("YOUR_LEADERBOARD_ID").Count);
	}

	[Fact]
	public void AQuickMatchSearchesAgainAfterAMinuteUntilCancelled()
	{
		Play.ToMenu();
		// After the wait of 61 the search is still on, and Escape cancels it and returns to the
		// online panel.
		Play.Do("click Play_Online", "click Online_Random", "wait 61");
		Assert.True(RealTime.Waiting);
		Assert.True(Play.Shown("WaitingPanel"));
		Play.Do("key Escape");
		Assert.False(RealTime.Waiting);
		Assert.False(Play.Shown("WaitingPanel"));
		Assert.True(Play.Shown("OnlinePanel"));
	}

	[Fact]
	public void TheWinnersScoreRecordKeepsARunningAverage()
	{
		Play.ToMenu();
		// A saved record of two ints, 3000 then 2, is committed before posting.
		byte[] record = new byte[8];
		BitConverter.GetBytes(3000).CopyTo(record, 0);
		BitConverter.GetBytes(2).CopyTo(record, 4);
		PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution("avgTimeFN", GooglePlayGames.BasicApi.DataSource.ReadCacheOrNetwork,
			GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy.UseLongestPlaytime,
			(status, game) => PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, null, record, (s, g) => { }));
		GameConfig.instance.gameTime = 3600;
		GameConfig.instance.postScore();
		// With gameTime 3600 the first posted score must be 12000 and the second 4 × (7200 − 3300)
		// = 15600.
		Assert.Equal(12000, PlayGamesPlatform.Instance.Scores("YOUR_LEADERBOARD_ID")[0]);
		GameConfig.instance.postScore();
		Assert.Equal(4 * (7200 - 3300), PlayGamesPlatform.Instance.Scores("YOUR_LEADERBOARD_ID")[1]);
	}

	[Fact]
	public void InvitationsAreAcceptedFromThePanelOrTheInboxOrAutomatically()
	{
		Play.Reset();
		// The invitation is delivered before Host.Start, so its panel shows on the Loading scene.
		RealTime.DeliverInvitation("Friend", false);
		Host.Start();
		Play.Do("wait 3");
		Assert.Equal("Loading", Play.Scene);
		Assert.Equal("Friend", Play.Text("InviterName"));
		Play.Do("click invi_Decline", "wait 2");
		Assert.Equal("Menu", Play.Scene);
		Assert.False(Play.Shown("InvitationPanel"));

		RealTime.DeliverInvitation("Friend", false);
		Play.Do("click invi_Accept");
		Assert.True(RealTime.Connected);
		RealTime.OpponentSends(Message('R', BitConverter.GetBytes(5)));
		Play.Do("wait 1", "click QUIT_BUTTON", "click Quit_Yes");
		Assert.Equal("Menu", Play.Scene);
		Assert.False(RealTime.Connected);
		Assert.False(Play.Shown("InvitationPanel"));

		Play.ToMenu();
		// With true, DeliverInvitation connects at once, with no click.
		RealTime.DeliverInvitation("Friend", true);
		Assert.True(RealTime.Connected);

		Play.ToMenu();
		// Opening the inbox with no invitation does not connect; once one is delivered, the inbox
		// click does.
		Play.Do("click Play_Online", "click Online_Inbox");
		Assert.False(RealTime.Connected);
		RealTime.DeliverInvitation("Friend", false);
		Play.Do("click Online_Inbox");
		Assert.True(RealTime.Connected);

		Play.ToMenu();
		Play.Do("click Play_Online", "click Online_Invite");
		// Trailing dots are trimmed from the waiting text before it is compared.
		Assert.Equal("waiting for player", Play.Text("WaitingText").TrimEnd('.'));
		RealTime.OpponentJoins("Friend");
		Assert.True(RealTime.Connected);
	}

	[Fact]
	public void SignOutGoesBackAndPlayOnlineSignsInAgain()
	{
		Play.ToMenu();
		Play.Do("click Play_Online", "click Online_Signout");
		Assert.False(Social.localUser.authenticated);
		Assert.True(Play.Shown("MainPanel"));
		Play.Do("click Play_Online");
		Assert.True(Social.localUser.authenticated);
		Assert.True(Play.Shown("OnlinePanel"));
	}
}
