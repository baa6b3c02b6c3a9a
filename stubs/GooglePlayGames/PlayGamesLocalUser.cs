// Stand-in for the Play Games plug-in's local user: this device's one player ("You", participant id "p_self"), signed in whenever asked.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames;

public class PlayGamesLocalUser : ILocalUser {
	public const string Id = "p_self";
	public const string Name = "You";

	public bool authenticated { get; internal set; }

	public void Authenticate(Action<bool> callback) {
		authenticated = true;
		Debug.Log("Play Games: signed in as " + Name);
		if (callback != null)
			callback(true);
	}
}
