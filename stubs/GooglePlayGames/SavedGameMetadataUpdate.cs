// Stand-in for the Play Games plug-in's SavedGameMetadataUpdate: the change to a saved game's metadata, none here, since the store keeps only the name and the data.
namespace GooglePlayGames.BasicApi.SavedGame;

public class SavedGameMetadataUpdate {
	public class Builder {
		public SavedGameMetadataUpdate Build() {
			return new SavedGameMetadataUpdate();
		}
	}
}
