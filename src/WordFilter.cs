using UnityEngine;
using System;
using System.Text;

/// <summary>
/// Masks the words of mFilterWords in a text, whatever their case, with one asterisk per letter.
/// </summary>
public class WordFilter : MonoBehaviour
{
	public static WordFilter mInstance = null;

	/// <summary>
	/// Set in the inspector. Empty or null entries are skipped.
	/// </summary>
	public string[] mFilterWords = new string[0];

	void Awake ()
	{
		mInstance = this;
	}

	void OnDestroy ()
	{
		if (mInstance == this)
		{
			mInstance = null;
		}
	}

	/// <summary>
	/// Example: with "bad" listed, "Bad badge" gives "*** ***ge". Null gives null.
	/// </summary>
	public string FilterString(string str)
	{
		if (string.IsNullOrEmpty(str) || mFilterWords == null)
		{
			return str;
		}

		string result = str;
		foreach (string word in mFilterWords)
		{
			if (string.IsNullOrEmpty(word))
			{
				continue;
			}
			StringBuilder sb = new StringBuilder();
			int start = 0;
			int index = result.IndexOf(word, StringComparison.OrdinalIgnoreCase);
			while (index >= 0)
			{
				sb.Append(result, start, index - start);
				sb.Append('*', word.Length);
				start = index + word.Length;
				index = result.IndexOf(word, start, StringComparison.OrdinalIgnoreCase);
			}
			sb.Append(result, start, result.Length - start);
			result = sb.ToString();
		}
		return result;
	}
}
