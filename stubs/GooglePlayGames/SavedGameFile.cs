// Stand-in's own metadata for the Play Games plug-in's ISavedGameMetadata: the file name of a saved game the stand-in opened.
namespace GooglePlayGames.BasicApi.SavedGame;

class SavedGameFile : ISavedGameMetadata {
	public SavedGameFile(string filename) {
		Filename = filename;
	}

	public string Filename { get; }
}
