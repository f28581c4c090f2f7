/*
 * Holds one level's settings as they are listed in GameData.levels.
 */
using System;

[Serializable]
public class Level
{
	public string title;
	public int reward;
	public int trackNumber;
	public int difficulty;
	public int totalLaps;
}
