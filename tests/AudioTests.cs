/*
 * Unit tests for the Music and Sfx components, each starting from World.Fresh() and getting its
 * component from World's helpers. The Music tests cover stepping through songs 1 to 8, random
 * picks among songs marked in TrophyManager.trophies, and the mute switch checked on both the
 * audio source and the mixer snapshot. The Sfx tests cover how sources move between playingSfx and
 * IdleSfx, the mixer group each kind of sound uses, and the separate SFX and voice mutes.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MusicTests
{
	[Fact]
	public void NextAndPreviousSongWrapAroundOneToEight()
	{
		World.Fresh();
		Music music = World.Music();

		// From 7, Next gives 8, then wraps to 1; Previous from 1 wraps back to 8, then gives 7.
		music.que = 7;
		music.NextSong();
		Assert.Equal(8, music.que);
		music.NextSong();
		Assert.Equal(1, music.que);
		music.PreviousSong();
		Assert.Equal(8, music.que);
		music.PreviousSong();
		Assert.Equal(7, music.que);
	}

	[Fact]
	public void RandomSongPicksAnotherUnlockedSong()
	{
		World.Fresh();
		Music music = World.Music();
		// Entry i stands for song i + 1, so songs 1, 4 and 8 are the only allowed picks.
		TrophyManager.trophies = new[] { 1, 0, 0, 1, 0, 0, 0, 1 };
		var picked = new HashSet<int>();

		// 40 seeds times 8 starts gives 320 draws; each must land on 1, 4 or 8 and differ from its
		// start, even when the start is itself not allowed.
		for (int seed = 0; seed < 40; seed++)
			for (int start = 1; start <= 8; start++)
			{
				Random.InitState(seed);
				music.que = start;
				music.RandomSong();
				Assert.Contains(music.que, new[] { 1, 4, 8 });
				Assert.NotEqual(start, music.que);
				// Only draws from song 1 are collected, and the set must come out as {4, 8}:
				// across the seeds both other songs get picked, not just one.
				if (start == 1)
					picked.Add(music.que);
			}
		Assert.Equal(new HashSet<int> { 4, 8 }, picked);

		// With song 1 the only allowed song there is nothing else to pick, so que must stay 1.
		TrophyManager.trophies = new[] { 1, 0, 0, 0, 0, 0, 0, 0 };
		music.que = 1;
		music.RandomSong();
		Assert.Equal(1, music.que);
	}

	[Fact]
	public void SwitchMuteTogglesTheSourceAndMixerSnapshot()
	{
		World.Fresh();
		Music music = World.Music();
		music.audioMixer = new UnityEngine.Audio.AudioMixer();
		music.mute = new UnityEngine.Audio.AudioMixerSnapshot { audioMixer = music.audioMixer };
		music.unMute = new UnityEngine.Audio.AudioMixerSnapshot { audioMixer = music.audioMixer };

		// From the fresh state the first call mutes and points the mixer at the mute snapshot; the
		// second call undoes both.
		music.SwitchMute();
		Assert.True(music.isMute);
		Assert.True(music.audioSoruce.mute);
		Assert.Same(music.mute, music.audioMixer.snapshot);

		music.SwitchMute();
		Assert.False(music.isMute);
		Assert.False(music.audioSoruce.mute);
		Assert.Same(music.unMute, music.audioMixer.snapshot);
	}
}

public class SfxTests
{
	[Fact]
	public void FinishedSourcesAreReusedInTheirGroups()
	{
		World.Fresh();
		Sfx sfx = World.Sfx();
		AudioClip a = World.Clip("A"), b = World.Clip("B"), c = World.Clip("C");

		// Each of these calls adds a child source, giving two; after 0.6 seconds of frames both
		// have finished and sit in IdleSfx.
		sfx.PlaySFX(a, 0.5f);
		sfx.PlayVoice(b);
		Assert.Equal(2, sfx.GetComponentsInChildren<AudioSource>().Length);
		World.Run(0.6f);
		Assert.Empty(sfx.playingSfx);
		Assert.Equal(2, sfx.IdleSfx.Count);

		// PlayMasterVoice reuses the first idle source instead of adding one, sets its volume and
		// routes it to no mixer group.
		AudioSource first = sfx.IdleSfx[0];
		sfx.PlayMasterVoice(c, 0.7f);
		Assert.Equal(2, sfx.GetComponentsInChildren<AudioSource>().Length);
		Assert.Same(first, sfx.playingSfx[0]);
		Assert.True(first.isPlaying);
		Assert.Equal(0.7f, first.volume);
		Assert.Null(first.outputAudioMixerGroup);
		// PlayVoice takes the remaining idle source with the voice group; PlaySFX then finds none
		// idle and adds a third source.
		sfx.PlayVoice(a);
		Assert.Same(sfx.voiceMixGroup, sfx.playingSfx[1].outputAudioMixerGroup);
		sfx.PlaySFX(b);
		Assert.Same(sfx.sfxMixGroup, sfx.playingSfx[2].outputAudioMixerGroup);
		Assert.Equal(3, sfx.GetComponentsInChildren<AudioSource>().Length);
	}

	[Fact]
	public void EachMuteSilencesItsOwnKindAndUnmutingSaysSo()
	{
		World.Fresh();
		Sfx sfx = World.Sfx();
		sfx.onUnMuteSFX = World.Clips("UnMuteSfx", 1);
		sfx.onUnMuteVoice = World.Clips("UnMuteVoice", 1);
		AudioClip clip = World.Clip("Clip");
		sfx.PlaySFX(clip);

		// Muting SFX stops the playing clip; while muted, PlaySFX and PlayMasterVoice add nothing,
		// but PlayVoice still plays.
		sfx.SwitchMuteSFX();
		Assert.Empty(sfx.playingSfx);
		Assert.False(sfx.IdleSfx[0].isPlaying);
		sfx.PlaySFX(clip);
		sfx.PlayMasterVoice(clip, 1f);
		Assert.Empty(sfx.playingSfx);
		sfx.PlayVoice(clip);
		Assert.Single(sfx.playingSfx);

		// Unmuting plays onUnMuteSFX[0], which lands after the voice already in playingSfx.
		sfx.SwitchMuteSFX();
		Assert.Same(sfx.onUnMuteSFX[0], sfx.playingSfx[1].clip);

		// After muting voices playingSfx is empty; PlayVoice then adds nothing while PlaySFX still
		// plays, and unmuting plays onUnMuteVoice[0] through the voice group.
		sfx.SwitchMuteVoice();
		Assert.Empty(sfx.playingSfx);
		sfx.PlayVoice(clip);
		Assert.Empty(sfx.playingSfx);
		sfx.PlaySFX(clip);
		Assert.Single(sfx.playingSfx);

		sfx.SwitchMuteVoice();
		Assert.Same(sfx.onUnMuteVoice[0], sfx.playingSfx[1].clip);
		Assert.Same(sfx.voiceMixGroup, sfx.playingSfx[1].outputAudioMixerGroup);
	}
}
