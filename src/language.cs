/*
 * Saves the Inspector-chosen language to PlayerPrefs "Language" when the scene starts, for other
 * scenes to read.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public class language : MonoBehaviour
{
	public readonly int ENG;

	public readonly int CN;

	[FormerlySerializedAs("a")]
	public int selectedLanguage;

	public language()
	{
		CN = 1;
	}

	public virtual void Start()
	{
		if (selectedLanguage == ENG)
		{
			PlayerPrefs.SetInt("Language", ENG);
		}
		else
		{
			// Any value other than ENG (0) is stored as CN (1).
			PlayerPrefs.SetInt("Language", CN);
		}
	}

	public virtual void Update()
	{
	}
}
