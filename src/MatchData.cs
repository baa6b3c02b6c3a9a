using System;
using UnityEngine;

/// <summary>Defines the data we exchange with our peer during the
/// match.</summary>
public class MatchData
{
	public MatchData()
	{
	}

	/// <summary>
	/// The byte array is ignored. The result equals a default-constructed MatchData.
	/// </summary>
	public MatchData(byte[] b) : this()
	{
	}

	/// <summary>Returns my color (color to play with) within the match. </summary>
	public ChessPieceColor GetMyColor(string pId)
	{
		return ChessPieceColor.Black;
	}

	public class UnsupportedMatchFormatException : Exception
	{
		public UnsupportedMatchFormatException(string message) : base(message)
		{
		}
	}
}
