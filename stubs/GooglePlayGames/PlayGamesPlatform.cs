// Stand-in for the Play Games plug-in's PlayGamesPlatform: signs in the local player, keeps posted scores per leaderboard in memory, and holds the in-memory rooms and saved games.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames;

public class PlayGamesPlatform : ISocialPlatform {
	public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

	readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
	readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
	readonly SavedGameClient savedGame;
	string uiBoard;

	PlayGamesPlatform() {
		RealTime = new RealtimeMultiplayerClient(this);
		savedGame = new SavedGameClient(this);
	}

	internal PlayGamesClientConfiguration Configuration { get; private set; }
	internal bool SignedIn => user.authenticated;

	public ILocalUser localUser => user;
	public RealtimeMultiplayerClient RealTime { get; }
	// Saved games are there only when the configuration enabled them.
	public SavedGameClient SavedGame => Configuration != null && Configuration.SavedGamesEnabled ? savedGame : null;

	// An invitation that waited for the game to configure Play Games is delivered here.
	public static void InitializeInstance(PlayGamesClientConfiguration config) {
		Instance.Configuration = config;
		Instance.RealTime.DeliverWaitingInvitation();
	}

	public static PlayGamesPlatform Activate() {
		Social.Active = Instance;
		return Instance;
	}

	// Silent or not, signing in always succeeds here.
	public void Authenticate(Action<bool> callback, bool silent) {
		user.Authenticate(callback);
	}

	public void SignOut() {
		user.authenticated = false;
		Debug.Log("Play Games: signed out");
	}

	public void ReportScore(long score, string board, Action<bool> callback) {
		bool ok = SignedIn && board != null;
		if (ok) {
			scores.TryAdd(board, new List<long>());
			scores[board].Add(score);
		}
		callback?.Invoke(ok);
	}

	public void SetDefaultLeaderboardForUI(string board) {
		uiBoard = board;
	}

	public void ShowLeaderboardUI() {
		List<long> list = Scores(uiBoard);
		list.Sort();
		list.Reverse();
		Debug.Log("Leaderboard " + uiBoard + ": " + (list.Count == 0 ? "no scores" : string.Join(", ", list)));
	}

	// The stand-in's own, for tests: the scores posted to a leaderboard, in the order posted.
	public List<long> Scores(string board) {
		return new List<long>(board != null && scores.ContainsKey(board) ? scores[board] : new List<long>());
	}

	// The stand-in's own, for tests: forgets everything (sign-in, rooms, sent messages, scores,
	// saved games, the waiting invitation, the configuration) by making a new Instance.
	public static void Reset() {
		PlayGamesPlatform old = Instance;
		Instance = new PlayGamesPlatform();
		if (Social.Active == old)
			Social.Active = Instance;
	}
}
