// Stand-in for the Play Games plug-in's saved-game client: the signed-in player's saved games, kept in memory by file name.
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.SavedGame;

public class SavedGameClient {
	const SavedGameRequestStatus Ok = SavedGameRequestStatus.Success;
	readonly PlayGamesPlatform platform;
	readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

	internal SavedGameClient(PlayGamesPlatform platform) {
		this.platform = platform;
	}

	// One device's store has no conflicts to resolve.
	public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolution,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback) {
		SavedGameRequestStatus status = Check(filename);
		callback(status, status == Ok ? new SavedGameFile(filename) : null);
	}

	// A file never written reads as an empty array.
	public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> callback) {
		SavedGameRequestStatus status = Check(metadata?.Filename);
		byte[] data = null;
		if (status == Ok)
			data = files.TryGetValue(metadata.Filename, out data) ? (byte[])data.Clone() : new byte[0];
		callback(status, data);
	}

	public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate update, byte[] data,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback) {
		SavedGameRequestStatus status = data == null ? SavedGameRequestStatus.BadInputError : Check(metadata?.Filename);
		if (status == Ok)
			files[metadata.Filename] = (byte[])data.Clone();
		callback(status, status == Ok ? metadata : null);
	}

	SavedGameRequestStatus Check(string filename) {
		if (!platform.SignedIn)
			return SavedGameRequestStatus.AuthenticationError;
		return string.IsNullOrEmpty(filename) ? SavedGameRequestStatus.BadInputError : Ok;
	}
}
