using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;

namespace com.thecyravan.library.localize
{
}

/// <summary>
/// Texts of the chosen language, read from Resources/Languages/(language).txt, one "key=value" a
/// line. The choice is kept in PlayerPrefs, so it lasts from run to run.
/// </summary>
public class Localize
{
	public static Localize Instance = new Localize ();

	private const string KEY_LANGUAGE = "language";
	private const string DEFAULT_LANGUAGE = "English";
	private const string LANGUAGE_DIRECTORY = "Languages/";

	private Dictionary<string, string> texts;
	private string textsLanguage;

	public static string currentLanguage {
		get {
			return PlayerPrefs.GetString (KEY_LANGUAGE, DEFAULT_LANGUAGE);
		}
	}

	/// <summary>
	/// Saves the choice and gives every UILocalization text on screen the new language.
	/// </summary>
	public void ChangeLanguage (string language)
	{
		PlayerPrefs.SetString (KEY_LANGUAGE, language);
		foreach (UILocalization ui in UnityEngine.Object.FindObjectsOfType<UILocalization> ()) {
			ui.GetComponent<Text> ().text = GetTextValue (ui.gameObject.name);
		}
	}

	/// <summary>
	/// A key that the language lacks reads as the key itself.
	/// </summary>
	public string GetTextValue (string key)
	{
		if (texts == null || textsLanguage != currentLanguage) {
			Load (currentLanguage);
		}
		string value;
		return texts.TryGetValue (key, out value) ? value : key;
	}

	private void Load (string language)
	{
		texts = new Dictionary<string, string> ();
		textsLanguage = language;
		TextAsset asset = (TextAsset)Resources.Load (LANGUAGE_DIRECTORY + language);
		if (asset == null) {
			return;
		}
		foreach (string line in asset.text.Split ('\n')) {
			int separator = line.IndexOf ('=');
			if (separator > 0) {
				texts [line.Substring (0, separator).Trim ()] = line.Substring (separator + 1).Trim ();
			}
		}
	}

	/// <summary>
	/// The name of the member that the expression reads, e.g. "ok" for () => Messages.ok.
	/// </summary>
	public static string GetMemberName<T> (Expression<Func<T>> member)
	{
		return ((MemberExpression)member.Body).Member.Name;
	}
}

/// <summary>
/// The text keys, named as the language files name them; read through Localize.GetMemberName.
/// </summary>
public static class Messages
{
	public static string accept;
	public static string access_permission;
	public static string download_this_amazing_game;
	public static string enjoying_the_game;
	public static string exit;
	public static string just_managed_a_score;
	public static string needs_read_write;
	public static string no;
	public static string ok;
	public static string oops;
	public static string quit_game;
	public static string rate;
	public static string resume;
	public static string resume_game;
	public static string share;
	public static string share_anyway;
	public static string shared_title;
	public static string there_was_a_problem_connection_to_the_network;
	public static string yes;
}
