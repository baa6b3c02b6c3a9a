// Stand-in for the Play Games plug-in's Participant: a player in a room, equal by id, whose hash code is FNV-1a over the id so every process agrees on it.
namespace GooglePlayGames.BasicApi.Multiplayer;

public class Participant {
	public Participant(string participantId, string displayName) {
		ParticipantId = participantId ?? string.Empty;
		DisplayName = displayName;
	}

	public string ParticipantId { get; }
	public string DisplayName { get; }

	public override bool Equals(object obj) {
		return obj is Participant other && other.ParticipantId == ParticipantId;
	}

	public override int GetHashCode() {
		unchecked {
			uint hash = 2166136261;
			foreach (char c in ParticipantId) {
				hash ^= c;
				hash *= 16777619;
			}
			return (int)hash;
		}
	}
}
