/*
 * Title button kinds; Scenes.TitleBtn gives only Loop its extra isLoop sprite.
 */
using UnityEngine;

public enum TitleButtonType
{
	Loop,
	Option,
	Rank,
	PreviousSong,
	NextSong
}
