using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サウンド管理: サウンドリストのキーでSEとBGMを鳴らす
/// </summary>
public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// BGMの再生系統
	/// </summary>
	public enum SOUND_KIND
	{
		BGM_00,
		NUM
	}

	private class Channel
	{
		public string Key;
		public AudioSource Source;
		public bool Paused;
	}

	private Dictionary<int, Channel> m_SE = new Dictionary<int, Channel>();
	private Channel[] m_BGM = new Channel[(int)SOUND_KIND.NUM];
	private int m_LastHandle;

	void Update()
	{
		// 鳴り終わったSEを片付ける
		foreach (int handle in new List<int>(m_SE.Keys))
		{
			if (!m_SE[handle].Source.isPlaying && !m_SE[handle].Paused) StopSE(handle);
		}
	}

	// キーからチャンネルを作って鳴らす。知らないキーはnull
	private Channel Play(string key, float volume, float pan, bool loop)
	{
		SoundList.InnerClass entry = Array.Find(App.GameControl.SoundList.Param, e => e.Key == key);
		if (entry == null)
		{
			Debug.LogWarning("SoundManager: unknown sound key " + key);
			return null;
		}
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = Resources.Load<AudioClip>(entry.Clip);
		source.volume = volume < 0f ? entry.Volume : volume;
		source.pan = pan;
		source.loop = loop;
		source.Play();
		return new Channel { Key = key, Source = source };
	}

	// 停止 (fadeTimeがあれば音量を下げてから)
	private void Stop(AudioSource source, float fadeTime)
	{
		if (fadeTime <= 0f)
		{
			source.Stop();
			Destroy(source);
			return;
		}
		iTween.ValueTo(gameObject, iTween.Hash("from", source.volume, "to", 0f, "time", fadeTime, "ignoretimescale", true,
			"onupdate", (Action<float>)(v => source.volume = v),
			"oncomplete", (Action)(() => Stop(source, 0f))));
	}

	/// <summary>
	/// SE再生。volumeが負ならリストの音量。戻り値はハンドル (失敗時0)
	/// </summary>
	public int PlaySE(string key, float volume = -1f, float pan = 0f, bool loop = false)
	{
		Channel channel = Play(key, volume, pan, loop);
		if (channel == null) return 0;
		m_SE[++m_LastHandle] = channel;
		return m_LastHandle;
	}

	/// <summary>
	/// SE停止
	/// </summary>
	public void StopSE(int handle, float fadeTime = 0f)
	{
		Channel channel;
		if (m_SE.TryGetValue(handle, out channel))
		{
			m_SE.Remove(handle);
			Stop(channel.Source, fadeTime);
		}
	}

	/// <summary>
	/// SE一時停止・再開
	/// </summary>
	public void PauseSE(int handle, bool pause)
	{
		Channel channel;
		if (m_SE.TryGetValue(handle, out channel))
		{
			channel.Paused = pause;
			if (pause) channel.Source.Pause(); else channel.Source.UnPause();
		}
	}

	/// <summary>
	/// キーの音が鳴っているか
	/// </summary>
	public bool CheckPlay(string key)
	{
		foreach (Channel channel in m_SE.Values)
		{
			if (channel.Key == key && channel.Source.isPlaying) return true;
		}
		foreach (Channel channel in m_BGM)
		{
			if (channel != null && channel.Key == key && channel.Source.isPlaying) return true;
		}
		return false;
	}

	/// <summary>
	/// BGM再生 (同じ系統で鳴っているものは止める)
	/// </summary>
	public void PlayBGM(string key, float volume, SOUND_KIND kind)
	{
		StopBGM(string.Empty, 0f, kind);
		m_BGM[(int)kind] = Play(key, volume, 0f, true);
	}

	/// <summary>
	/// BGM停止。keyが空ならその系統で鳴っているものを止める
	/// </summary>
	public void StopBGM(string key, float fadeTime, SOUND_KIND kind)
	{
		Channel current = m_BGM[(int)kind];
		if (current != null && (key == string.Empty || key == current.Key))
		{
			m_BGM[(int)kind] = null;
			Stop(current.Source, fadeTime);
		}
	}
}
