/*
 * While pressed, switches Music.player to songID and notifies SongSwitcher. The que check makes
 * repeated Pressing calls for the current song do nothing. Its start and release animations finish
 * at once.
 */
using UnityEngine;

public class SongSlideButton : UIButton {

	public int songID;
	
	void Start()
	{
	}
	
	public override float StartAnimation (float progress)
	{
		return 1f;
	}

	public override float ReleasedAnimation (float progress)
	{
		return 1f;
	}

	public override void Pressing ()
	{
		if(Music.player.que != songID)
		{
			Music.player.SetSong (songID);
			SongSwitcher.instance.SwitchSong ();
		}
	}

}
