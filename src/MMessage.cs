/*
 * Encodes and decodes the messages exchanged with the opponent during an online match. Each
 * message is a byte array: the first byte is an ASCII type letter, and a payload specific to that
 * type follows it. Send_* methods build the array in the shared buffer and broadcast it with
 * reliable delivery through the Play Games real-time API. MessageReceived dispatches each incoming
 * array by its first byte to the On_* handler, which passes the decoded values to GameConfig,
 * GameManager or MessagePanel.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MMessage
{
	/// <summary>
	/// Scratch buffer shared by every Send_* method. Each one clears it, appends the type byte and
	/// payload, and sends the array copy returned by ToArray, so sends must not overlap across
	/// threads.
	/// </summary>
	public static List<byte> _updateMessage = new List<byte>();

	public static void MessageReceived(byte[] data)
	{
		// Null or empty input is dropped, and a type letter missing from the switch falls through
		// and is ignored.
		if (data == null || data.Length < 1)
			return;

		char type = (char)data [0];

		switch (type)
		{
			case 'R': On_RandomNumMessage (data); break;
			case 'M': On_MoveMessage (data); break;
			case 'S': On_SelectModel (data); break;
			case 'C': On_ChatMessage (data); break;
			case 'P': On_PromoteSelection (data); break;
			case 'Q': On_Resign (); break;
			case 'A': On_AckMessage (); break;
		}
	}

	private static void On_AckMessage()
	{
		Toast.showTextDebug ("On_AckMessage");
		GameConfig.instance.On_AckMessage ();
	}
	public static void Send_AckMessage()
	{
		Toast.showTextDebug ("Send_AckMessage");
		_updateMessage.Clear ();
		_updateMessage.Add ((byte)'A');
		GooglePlayGames.PlayGamesPlatform.Instance.RealTime.SendMessageToAll (true, _updateMessage.ToArray ());
	}

	private static void On_Resign()
	{
		Toast.showTextDebug ("On_ResignMessage");
		GameManager.instance.OppoResign ();
	}
	public static void Send_ResignMessage()
	{
		Toast.showTextDebug ("Send_ResignMessage");
		_updateMessage.Clear ();
		_updateMessage.Add ((byte)'Q');
		GooglePlayGames.PlayGamesPlatform.Instance.RealTime.SendMessageToAll (true, _updateMessage.ToArray ());
	}

	private static void On_RandomNumMessage(byte[] data)
	{
		Toast.showTextDebug ("On_RandomNumMessage");

		// The type byte plus a four-byte integer is needed, so messages shorter than 5 bytes are
		// ignored.
		if (data.Length < 1 + sizeof(int))
			return;

		int random = BitConverter.ToInt32 (data, 1);
		GameConfig.instance.receivedRandom (random);
	}
	public static void Send_RandomNumMessage(int random)
	{
		Toast.showTextDebug ("Send_RandomNumMessage");
		_updateMessage.Clear ();
		_updateMessage.Add ((byte)'R');
		_updateMessage.AddRange (BitConverter.GetBytes (random));
		GooglePlayGames.PlayGamesPlatform.Instance.RealTime.SendMessageToAll (true, _updateMessage.ToArray ());
	}

	private static void On_MoveMessage(byte[] data)
	{
		// The layout is 'M', five move characters at bytes 1–5, then the opponent's time as an int
		// at bytes 6–9. Arrays under 10 bytes are ignored.
		if (data.Length < 6 + sizeof(int))
			return;

		// Characters 0–1 give the source square and 3–4 the destination. Character 2 is copied but
		// not used for the move.
		char[] moveStr = new char[5];
		for (int i = 0; i < 5; i++)
		{
			moveStr [i] = Char.ToLower ((char)data [i + 1]);
		}
		int timeUpdate = BitConverter.ToInt32 (data, 6);

		Toast.showTextDebug ("On_MoveMessage: " + new string (moveStr));

		// The piece on the source square is selected first and then moved to the destination. The
		// opponent's clock is updated last.
		GameManager.instance.SelectPieceAI (
			PieceController.getPiece (AI.charToCoord (moveStr [0], moveStr [1])));

		GameManager.instance.MovePiece (AI.charToCoord (moveStr [3], moveStr [4]));

		GameManager.instance.timeScript.updateOppoTime (timeUpdate);
	}
	public static void Send_MoveMessage(string moveStr, int timeUpdate)
	{
		Toast.showTextDebug ("Send_MoveMessage: " + moveStr);
		_updateMessage.Clear ();
		_updateMessage.Add ((byte)'M');
		// getBytes keeps only each char's low byte, and the receiver reads exactly five characters
		// after the type byte.
		_updateMessage.AddRange (getBytes (moveStr.ToCharArray ()));
		_updateMessage.AddRange (BitConverter.GetBytes (timeUpdate));
		GooglePlayGames.PlayGamesPlatform.Instance.RealTime.SendMessageToAll (true, _updateMessage.ToArray ());
	}

	private static void On_SelectModel(byte[] data)
	{
		Toast.showTextDebug ("On_SelectModel");

		if (data.Length < 1 + sizeof(int))
			return;

		PieceModel pModel = (PieceModel)BitConverter.ToInt32 (data, 1);
		GameConfig.instance.setOppoModel (pModel);
	}
	public static void Send_SelectModel(PieceModel mdl)
	{
		Toast.showTextDebug ("Send_SelectModel");
		_updateMessage.Clear ();
		_updateMessage.Add ((byte)'S');
		_updateMessage.AddRange (BitConverter.GetBytes ((int)mdl));
		GooglePlayGames.PlayGamesPlatform.Instance.RealTime.SendMessageToAll (true, _updateMessage.ToArray ());
	}

	private static void On_ChatMessage(byte[] data)
	{
		Toast.showTextDebug ("On_ChatMessage");

		// Everything after the type byte is UTF-8 text, so a one-byte chat message decodes to an
		// empty string.
		string mess = Encoding.UTF8.GetString (data, 1, data.Length - 1);
		MessagePanel.instance.OppoChatUpdate (mess);
	}
	public static void Send_ChatMessage(string mess)
	{
		Toast.showTextDebug ("Send_ChatMessage");
		_updateMessage.Clear ();
		_updateMessage.Add ((byte)'C');
		_updateMessage.AddRange (Encoding.UTF8.GetBytes (mess));
		GooglePlayGames.PlayGamesPlatform.Instance.RealTime.SendMessageToAll (true, _updateMessage.ToArray ());
	}

	private static void On_PromoteSelection(byte[] data)
	{
		Toast.showTextDebug ("On_PromoteSelection");

		if (data.Length < 1 + sizeof(int))
			return;

		ChessPieceType pType = (ChessPieceType)BitConverter.ToInt32 (data, 1);
		GameManager.instance.promotePiece = pType;
	}
	public static void Send_PromoteSelection(ChessPieceType pType)
	{
		Toast.showTextDebug ("Send_PromoteSelection");
		_updateMessage.Clear ();
		_updateMessage.Add ((byte)'P');
		_updateMessage.AddRange (BitConverter.GetBytes ((int)pType));
		GooglePlayGames.PlayGamesPlatform.Instance.RealTime.SendMessageToAll (true, _updateMessage.ToArray ());
	}

	/// <summary>
	/// Each char is narrowed to a byte by a cast, which keeps only its low 8 bits. For example, 'e'
	/// (0x65) stays 0x65, while a char above 0xFF loses its high byte.
	/// </summary>
	public static byte[] getBytes(char[] cArr)
	{
		byte[] temp = new byte[cArr.Length];
		for (int i = 0; i < temp.Length; i++)
		{
			temp [i] = (byte)cArr [i];
		}
		return temp;
	}
}
